/*
 * Computes minimum, average and maximum of float-valued archive properties over a date range and
 * draws each property as overlapped range bars in a chart of up to five panes. The public
 * CreateGraf builds PropStats for each property, groups them by unit into PropsPane objects, and
 * splits those with Divide. It packs the panes into PropsGraf groups with CreateGraphs and creates
 * one StatsGraf per group, docked in a panel when a DockManager is given. It then streams every
 * fetched row through PropStats.Add and redraws through RefreshData. All control work goes through
 * CallDelegate so it runs on the control's thread, and axis labels are rescaled with unit prefixes
 * using the shared Unit, mul and rangechanged fields.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars.Docking;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using ENVIS.Model;
using KMB;
using ENVIS.Facade;
using DevExpress.Xpo;
using KMB.Types;
using DevExpress.XtraEditors;
using KMB.GUILib;
using KMB.GUILib.TT.Reports;
using KMB.Lib;
using KMB.Structures;
using KMB.Structures.SMP;

namespace StatsGraf.eplug
{
    public partial class StatsGraf : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// List of panes and props
        /// </summary>
        internal class PropsGraf
        {
            /// <summary>
            /// Filled in by CreateGraf once the control for this group exists, so the row-streaming
            /// loop can refresh the chart that shows these panes.
            /// </summary>
            public StatsGraf chart = null;
            /// <summary>
            /// List of panes
            /// </summary>
            public List<PropsPane> Panes;

            /// <summary>
            /// Starts with an empty pane list; CreateGraphs appends panes to it.
            /// </summary>
            public PropsGraf()
            {
                Panes = new List<PropsPane>();
            }

            /// <summary>
            /// Iterates panes and gets its unit to array of units.
            /// </summary>
            /// <param name="unit">Gets "all panes has equal unit", or null.</param>
            /// <returns>Array of all panes units.</returns>
            public string[] GetUnits(ref string unit)
            {
                // Always five slots, one for each chart pane (default pane plus four secondary
                // ones); slots past the pane count stay null, and nothing here touches the ref
                // argument when there are no panes.
                string[] units = new string[5];

                //если данных нет, то все юниты пустые
                if (Panes == null)
                    return units;

                int count = Panes.Count;
                //если данных нет, то все юниты пустые
                if (count == 0)
                    return units;

                // Only the first five panes are looked at, because a chart has only five panes to
                // show them in.
                if (count > 5)
                    count = 5;
                // The ref result starts as the first pane's unit and turns null as soon as any
                // pane differs, e.g. units V, V, A give {V, V, A, null, null} and a null unit.
                string u = Panes[0].Unit;
                unit = u;

                for (int i = 0; i < count; i++)
                {
                    u = Panes[i].Unit;
                    //если единицы измерения графиков одинаковые, то приписываем её
                    //в заголовок окна, иначе проставляем в оси.
                    if (unit != u)
                        unit = null;
                    units[i] = u;
                }

                return units;
            }

            /// <summary>
            /// Делит Panes на сабграфики по кол-ву показателей. В одном сабграфике
            /// может быть до 5 панелей.
            /// </summary>
            /// <param name="Panes">Все данные</param>
            /// <returns>Новый массив с сабграфиками</returns>
            public static List<PropsGraf> CreateGraphs(List<PropsPane> Panes)
            {
                // Budget of rows per chart: each pane costs its property count plus one, so a
                // chart holds at most 25 such rows and at most five panes.
                const int MaxGraf = 25;
                const int MaxPanes = 5;

                List<PropsGraf> graphs = new List<PropsGraf>();
                // Each pass of this loop builds one chart group by moving panes out of the
                // argument list, so the caller's list is emptied as a side effect; the loop stops
                // early once no pane fits.
                for (int i = 0; i < 100; i++)
                {
                    PropsGraf pg = new PropsGraf();

                    int j = 0;
                    int count = 0;
                    // First-fit packing: a pane that still fits is moved into this group, and
                    // removing it while stepping k and max back keeps the index on the next pane.
                    // Example with panes of 10, 10 and 6 properties: j goes 0 to 11, then 11 to
                    // 22, then 6 + 22 = 28 does not fit, so the 6-property pane waits for the next
                    // pass.
                    for (int k = 0, max = Panes.Count; k < max; k++)
                    {
                        PropsPane p = Panes[k];
                        int c = p.Props.Count;
                        //если панель попадает в кол-во, то добавляем её к 
                        //сабграфику.
                        if (c + j <= MaxGraf)
                        {
                            count++;
                            j += c + 1;
                            pg.Panes.Add(p);
                            Panes.RemoveAt(k);
                            max--;
                            k--;
                            //если количество панелей уже равно max, то выходим из цикла
                            if (j >= MaxGraf || count >= MaxPanes)
                                break;
                        }
                    }
                    //если j == 0, то панелей нет.
                    if (j == 0)
                    {
                        // Reached when no pane fitted in this pass: either the list is empty, so
                        // nothing is added, or every remaining pane has more than 25 properties
                        // (Divide can make panes of up to 35), and each of those gets a chart of
                        // its own.
                        int max2 = Panes.Count;
                        for (int k = 0; k < max2; k++)
                        {
                            pg = new PropsGraf();
                            pg.Panes.Add(Panes[k]);
                            graphs.Add(pg);
                        }
                        break;
                    }

                    // Only non-empty groups get here, since a pass that placed nothing takes the
                    // branch above.
                    graphs.Add(pg);
                }

                return graphs;
            }

        }
        /// <summary>
        /// Контейнер для группировки данных по панелям. По единицам измерения.
        /// </summary>
        internal class PropsPane
        {
            /// <summary>
            /// Каждый лист имеет свою единицу измерения
            /// </summary>
            public string Unit;
            /// <summary>
            /// Список показателей
            /// </summary>
            public List<PropStats> Props;

            /// <summary>
            /// A pane starts empty and carries one unit; all properties added to it are expected to
            /// share that unit.
            /// </summary>
            public PropsPane(string Unit)
            {
                this.Unit = Unit;
                Props = new List<PropStats>();
            }

            /// <summary>
            /// Splits this pane's properties into new panes appended to panes, at most Max per
            /// pane. When there are more than Max properties, harmonic groups are taken out and
            /// bucketed by subgroup, while the other properties are cut into chunks in their
            /// original order.
            /// </summary>
            public void Divide(List<PropsPane> panes, int Max)
            {
                PropsPane cur = null;
                const string Sharm = "Sharm9/Ush";
                const string Sharmi = "Sharm9/Ish"; 
                const string gruppUh = "Harmonics/Uh";
                const string gruppIh = "Harmonics/Ih";
                const string gruppUih = "Harmonics/Uih";
                const string gruppIih = "Harmonics/Iih";
                const string gruppUah = "Harmonics/φUh";
                const string gruppIah = "Harmonics/φIh";

                // With Max 25 and 10 properties, the else branch at the bottom copies them all
                // into a single new pane.
                int cnt = Props.Count;
                if (cnt > Max)
                {
                    //разносим на отдельные графики группы гармоник
                    Dictionary<string, List<PropStats>> harms = new Dictionary<string, List<PropStats>>();
                    int ocount = 0;
                    for (int i = 0, hcount = 0; i < cnt; i++)
                    {
                        PropStats ps = Props[i];
                        string g = ps.prop.QuantityAtribute.group;
                        string sg = ps.prop.QuantityAtribute.subgroup;

                        bool isSharmonics = g == Sharm || g == Sharmi;
                        // Once a Sharm9 property is seen, Max stays 35 for the rest of the call,
                        // so it also changes the chunk size of later non-harmonic properties.
                        if (isSharmonics)
                            Max = 35;

                        //гармоники...
                        //для всех мы создаем новый набор данных.
                        if (g == gruppUh ||
                            g == gruppIh ||
                            g == gruppUih ||
                            g == gruppIih ||
                            g == gruppUah ||
                            g == gruppIah ||
                            isSharmonics)
                        {
                            List<PropStats> l;

                            // Harmonic properties are keyed by subgroup, so each subgroup can
                            // become its own pane below.
                            if (!harms.TryGetValue(sg, out l))
                            {
                                l = new List<PropStats>();
                                harms.Add(sg, l);
                            }

                            l.Add(ps);
                            hcount++;
                        }
                        else
                        {
                            // A new pane starts every Max non-harmonic properties, e.g. with Max
                            // 25 at counts 0, 25, 50 and so on.
                            if (ocount % Max == 0)
                            {
                                cur = new PropsPane(Unit);
                                panes.Add(cur);
                            }
                            cur.Props.Add(ps);
                            ocount++;
                        }

                        // On the last item cnt becomes the harmonic count, so the checks after the
                        // loop look only at harmonics. The loop still ends, because hcount can
                        // never exceed the number of items already visited.
                        if (i == cnt - 1)
                            cnt = hcount;
                    }

                    // Too many harmonics for one pane: each subgroup is cut into its own panes of
                    // at most Max. Example: 30 harmonics in two subgroups of 15 give two panes of
                    // 15; 20 harmonics share one pane.
                    if (cnt > Max)
                    {
                        foreach (List<PropStats> l in harms.Values)
                        {
                            int lcount = l.Count;
                            for (int i = 0; i < lcount; i++)
                            {
                                if (i%Max == 0)
                                {
                                    cur = new PropsPane(Unit);
                                    panes.Add(cur);
                                }
                                cur.Props.Add(l[i]);
                            }
                        }
                    }
                    else if (cnt > 0)
                    {
                        // All harmonic subgroups fit together and are put into one pane, in the
                        // dictionary's enumeration order.
                        cur = new PropsPane(Unit);
                        panes.Add(cur);

                        foreach (List<PropStats> l in harms.Values)
                            cur.Props.AddRange(l);
                    }
                }
                else
                {
                    // Here cnt is at most Max, so i % Max is zero only at i = 0: one pane receives
                    // every property, and no pane is made when the list is empty.
                    for (int i = 0; i < cnt; i++)
                    {
                        if (i % Max == 0)
                        {
                            cur = new PropsPane(Unit);
                            panes.Add(cur);
                        }

                        cur.Props.Add(Props[i]);
                    }
                }
            }

        }

        /// <summary>
        /// Running statistics for one property, fed row by row through Add; the chart reads min,
        /// avg and max from it.
        /// </summary>
        internal class PropStats
        {
            public double sum;
            public float min;
            public float max;
            public int cnt;
            public PropertyDescEx prop;
            public string Name;


            /// <summary>
            /// Computed in double, so with cnt 0 this is 0/0 and gives NaN; SetData reads it only
            /// when cnt is above zero.
            /// </summary>
            public float avg
            {
                get { return (float) (sum/cnt); }
            }

            /// <summary>
            /// min and max start at the opposite float extremes so the first accepted value
            /// replaces both; the display name depends on the two device-type flags.
            /// </summary>
            public PropStats(PropertyDescEx prop, bool Temp, bool MiroTia)
            {
                this.prop = prop;
                this.Name = prop.GetUserName(Temp, MiroTia);
                sum = 0.0f;
                min = float.MaxValue;
                max = float.MinValue;
                cnt = 0;
            }

            /// <summary>
            /// Values that are not boxed floats, or that KMBConvert.IsNaNInfinityOrMaxMin flags,
            /// are skipped without counting, so cnt is the number of usable samples only.
            /// </summary>
            public void Add(KmbStructure data)
            {
                if (! (prop.GetValue(data) is float))
                    return;

                float v = (float) prop.GetValue(data);
                if (KMBConvert.IsNaNInfinityOrMaxMin(v))
                    return;

                // The sum is kept as a double while the samples are floats; avg divides it by this
                // count.
                cnt++;
                sum += v;
                if (min > v)
                    min = v;
                if (max < v)
                    max = v;
            }
        }

        /// <summary>
        /// One unit per axis index, 0 for the main axis and 1 to 4 for the secondary axes.
        /// CreateGraf replaces it with the result of GetUnits, and the label handler reads it to
        /// pick prefixes.
        /// </summary>
        string[] Unit = new string[] {"", "V", "V", "V", "V"};
        /// <summary>
        /// Label multipliers per axis index, written by KMBConvert.GetPrefixUnit when axis titles
        /// are recomputed and applied to each Y label value.
        /// </summary>
        private double[] mul = new double[] {1, 1, 1, 1, 1};

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="isNL">Является ли созданный график не зарегистрированным</param>
        private StatsGraf(bool isNL)
        {
            // The designer must run first, because the series, panes and annotation read below are
            // created there.
            InitializeComponent();

            //выбираем из палитры цвета
            PaletteEntry[] Pal = chartControl1.GetPaletteEntries(2);
            // Series 2 to 9 are the Min/Max pairs of the four secondary panes; even-numbered ones
            // take palette entry 0 and odd ones entry 1, while series 0 and 1 of the default pane
            // keep their designer look.
            SetFromPalette(chartControl1.Series[2], Pal[0]);
            SetFromPalette(chartControl1.Series[3], Pal[1]);
            SetFromPalette(chartControl1.Series[4], Pal[0]);
            SetFromPalette(chartControl1.Series[5], Pal[1]);
            SetFromPalette(chartControl1.Series[6], Pal[0]);
            SetFromPalette(chartControl1.Series[7], Pal[1]);
            SetFromPalette(chartControl1.Series[8], Pal[0]);
            SetFromPalette(chartControl1.Series[9], Pal[1]);

            // The first annotation is shown with the non-licence text only when isNL is true;
            // otherwise it is hidden.
            TextAnnotation a = chartControl1.Annotations[0] as TextAnnotation;
            if (isNL)
            {
                a.Text = Report_UT.GetNonLicenceText();
                a.Visible = true;
            }
            else
                a.Visible = false;            
        }



        /// <summary>
        /// Returns null when no float property is selected, otherwise one StatsGraf per chart
        /// group. The controls are returned even when the operation is cancelled, holding whatever
        /// rows were processed up to that point.
        /// </summary>
        public static List<Control> CreateGraf(SmpMeasNameDB record, 
            DateRange range,
            List<ArchProps> ArchProps,
            IDataSource ds,
            DockManager DM, 
            IOperationManager OM,
            IDisposable session,
            bool showMesages)
        {
            //проверяем плагин на возможность работы.
            VerifyPluginLicense vpl = new ENVIS.Model.VerifyPluginLicense();            
            // isNL is true when the plugin is not licensed; it is passed to every created chart to
            // show the annotation.
            bool isNL = !vpl.isPluginLicensed(typeof(StatsGraf));

            List<Control> ret = new List<Control>();
            //получаем основную форму
            ContainerControl frm = DM == null ? null : DM.Form;
            //определяем тип прибора
            SmpIdentify cnfg = (SmpIdentify) record.identifyDB;
            // These device-type flags only feed PropStats, which uses them for property display
            // names.
            bool temp = cnfg.Identifycation.isDeviceType(EDeviceType.NA1057);
            bool miroTia = cnfg.Identifycation.isDeviceType(EDeviceType.DRATETIA);

            //для графика нам нужны только очень определенные показатели.
            //создаем точно такие же списки, только без времени, в которых будем держать 
            //актуальные данные для вывода графиков. Так как добавлять данные будем в потоке, то 
            //показатели будут инициализированы, но пустые.
            //тут же создаем контейнер для панелей
            Dictionary<ArchDescriptionDB, List<PropStats>> dprops = new Dictionary<ArchDescriptionDB, List<PropStats>>();
            // Each PropStats object goes into both maps: dprops drives the row feeding by archive
            // and panes drives the layout by unit, so stats filled through one are the ones drawn
            // through the other.
            Dictionary<string, PropsPane> panes = new Dictionary<string, PropsPane>();
            foreach (ArchProps arch in ArchProps)
            {
                if (arch.Props == null)
                    continue;
                if (arch.Props.Count == 0)
                    continue;

                foreach (PropertyDescEx p in arch.Props)
                {                   

                    // Only float-returning properties are kept, matching the float check in
                    // PropStats.Add.
                    if (p != null && 
                        p.GetReturnType() == typeof(float))
                    {
                        PropStats d = new PropStats(p, temp, miroTia);
                        ArchDescriptionDB ad = arch.arch;
                        string unit = p.QuantityAtribute.unit;
                        
                        List<PropStats> l;
                        //в панель входит информация на основании architecture. если даннные 
                        //берутся из одного места, то все ок.
                        if (!dprops.TryGetValue(ad, out l))
                        {
                            l = new List<PropStats>();
                            dprops.Add(ad, l);
                        }
                        l.Add(d);

                        PropsPane pp;
                        if (!panes.TryGetValue(unit, out pp))
                        {
                            pp = new PropsPane(unit);
                            panes.Add(unit, pp);
                        }
                        pp.Props.Add(d);
                    }
                }
            }


            //если нет данных, то соответственно и графиков нет.
            if (dprops.Count == 0)
                return null;

            // A session is opened here only when the caller passed none, and only that session is
            // disposed in the finally block.
            bool newSession = session == null;
            if (newSession)
                session = ds.NewSession();

            List<RowCollection> rowCollections = null;
            
            try
            {
                //добавляем данные в графы. Данные добавляются на основании адресов. Если данные
                //в рамках архиватора брались с одного места, то тут все будет прекрасно.
                //переводим граф в необходимое состояние. так как диапазон по времени однозначен, то
                //проверяем кол-во записей
                int cnt = 0;
                // The first pass fetches every archive's rows only to count them, so the total can
                // size the progress bars before any chart is created.
                rowCollections = new List<RowCollection>();
                DownloadProgressSummary progress = new DownloadProgressSummary(0, null);
                OM.ReportProgress(progress, null);
                foreach (KeyValuePair<ArchDescriptionDB, List<PropStats>> p in dprops)
                {
                    RowCollection rc = ds.GetRows(record, p.Key, range, session, 0, false);
                    //получаем данные сразу всех запрашиваемых записей.
                    rowCollections.Add(rc);
                    //обходим все записи и добавляем данные
                    cnt += rc.Count;
                    progress.OperationCount = (uint) cnt;
                    OM.ReportProgress(progress, null);
                }


                //проверяем данные на наличие всех панелек
                //при необходимости делим на сабграфики и создаем графики
                List<PropsPane> newpanes = new List<PropsPane>();
                // Each unit group is split into panes of at most 25 properties, the same budget
                // CreateGraphs packs against.
                foreach (KeyValuePair<string, PropsPane> pair in panes)
                    pair.Value.Divide(newpanes, 25);

                // CreateGraphs empties newpanes; from here on the groups own the panes.
                List<PropsGraf> proposedGrafs = PropsGraf.CreateGraphs(newpanes);
                bool firstime = true;
                // Drawing of the main form is suspended while the panels are added, and the
                // finally block below resumes it even if creation throws.
                if (frm != null)                
                    Suspend(frm);
                try
                {
                    foreach (PropsGraf pg in proposedGrafs)
                    {
                        // Only the first chart is passed true, so only its panel is shown
                        // explicitly.
                        StatsGraf sg = CreateGraf(DM, frm, record, cnt, firstime, pg, isNL);
                        firstime = false;
                        pg.chart = sg;
                        ret.Add(sg);
                    }

                }
                finally
                {
                    if (frm != null)
                        Resume(frm);
                }

                // Reset so cnt now counts processed rows and drives the progress position.
                cnt = 0;
                //синхронно добаляем данные в графики
                int i = 0;
                // The second pass walks dprops in the same order as the first, so rowCollections[i]
                // holds the rows of this archive. dprops must not change between the two loops, or
                // rows would be fed to the wrong statistics.
                foreach (KeyValuePair<ArchDescriptionDB, List<PropStats>> p in dprops)
                {
                    RowCollection rc = rowCollections[i++];
                    //обходим все записи и добавляем данные
                    //при необходимости выход
                    foreach (KmbStructure data in rc)
                    {
                        // Cancelling stops the rows of this archive; each later archive checks the
                        // flag again on its first row.
                        if (OM.isCanceling)
                            break;
                        foreach (PropStats ps in p.Value)
                            ps.Add(data);
                        cnt++;
                        
                        // Progress is reported every 1000 rows. Charts are redrawn every 10000
                        // rows, and only when a DockManager is present, because only then are they
                        // visible and have progress bars.
                        if (cnt%1000 == 0)
                        {
                            progress.OperationsCompleted = cnt;
                            OM.ReportProgress(progress, null);
                            //раз в 10000 записей обновляем графики диаграмм
                            if (DM != null)
                            {
                                if (cnt%10000 == 0)
                                {
                                    foreach (PropsGraf pg in proposedGrafs)
                                    {
                                        pg.chart.RefreshData(cnt, pg.Panes);
                                    }
                                }
                            }
                        }                        
                    }

                    // Each archive's rows are released as soon as they have been processed.
                    rc.Dispose();
                }


                //обновляем графики окончательно
                foreach (PropsGraf pg in proposedGrafs)
                {
                    //used for final update for operation
                    pg.chart.RefreshData(-1, pg.Panes);
                }

                // The final count is reported after the last refresh with -1 has removed the
                // progress bars.
                progress.OperationsCompleted = cnt;
                OM.ReportProgress(progress, null);

            }
            finally
            {
                // Runs on success, failure and cancel alike, releasing every fetched row
                // collection.
                if (rowCollections != null)
                {
                    foreach (RowCollection rc in rowCollections)
                        rc.Dispose();
                }
                if (newSession)
                    session.Dispose();
            }
            return ret;
        }
        /// <summary>
        /// Suspend drawing
        /// </summary>
        /// <param name="c"></param>
        private static void Suspend(Control c)
        {
            // Runs on the control's thread through CallDelegate, since the work happens off the UI
            // thread.
            CallDelegate(() => GuiHelper.SuspendDrawing(c), c);
        }

        /// <summary>
        /// Counterpart of Suspend, also marshalled through CallDelegate.
        /// </summary>
        private static void Resume(Control c)
        {
            CallDelegate(() => GuiHelper.ResumeDrawing(c), c);
        }


        /// <summary>
        /// Pane i is drawn by series 2i and 2i+1. Its weight is its property count plus one, so
        /// pane heights follow row counts; panes of 5, 10 and 2 properties get weights 6, 11 and 3.
        /// Only five panes exist in the chart.
        /// </summary>
        private void SetData(List<PropsPane> panes)
        {
            const double w = 1.0;
            //отключаем анимацию
            chartControl1.BeginInit();
            int max = panes.Count;
            XYDiagram xyd = (XYDiagram) chartControl1.Diagram;
            // Index 0 is the diagram's default pane, while index i > 0 uses the designer pane at i
            // - 1, which stays hidden until it receives data.
            for (int i = 0; i < max; i++)
            {
                List<PropStats> l = panes[i].Props;
                //создаем панель
                SetData(l, i);

                //настраиваем оси
                if (i > 0)
                {
                    XYDiagramPane xypd = xyd.Panes[i - 1];
                    if (xypd.Weight != l.Count + w)
                        xypd.Weight = l.Count + w;
                    if (!xypd.Visible)
                        xypd.Visible = true;
                }
                else
                {
                    if (xyd.DefaultPane.Weight != l.Count + w)
                        xyd.DefaultPane.Weight = l.Count + w;
                }
            }

            // Data changed the ranges, so the next label draw must recompute unit prefixes and
            // multipliers.
            rangechanged = true;
            //включаем анимацию
            chartControl1.EndInit();
        }


        /// <summary>
        /// Each property adds the same argument to both series: min to avg in the first and avg to
        /// max in the second, so the overlapped bars show one bar split at the average.
        /// </summary>
        private void SetData(List<PropStats> props, int index)
        {
            //Каждый сабграф выглядит следующим образом:
            //тут min и avg
            SeriesPointCollection maxmin = chartControl1.Series[index*2].Points;
            //тут avg и max
            SeriesPointCollection avgmax = chartControl1.Series[index*2 + 1].Points;
            //чистим точки
            maxmin.Clear();
            avgmax.Clear();
            //добавляем точки
            foreach (PropStats ps in props)
            {
                if (ps.cnt > 0)
                {
                    float avg = ps.avg;
                    maxmin.Add(new SeriesPoint(ps.Name, new double[] {ps.min, avg}));
                    avgmax.Add(new SeriesPoint(ps.Name, new double[] {avg, ps.max}));
                }
                else
                {
                    // With no usable samples only an argument-only point is added, to the first
                    // series alone, so the property still gets a slot on the axis without a bar.
                    maxmin.Add(new SeriesPoint(ps.Name));                    
                }
            }

        }


       
        /// <summary>
        /// Обновляет данные графа. Если Progress == -1 - закончено создание графа, и он должен стать
        /// обычным графиком.
        /// </summary>
        /// <param name="Progress"></param>
        /// <returns>Был ли делегат вызван через Invoke</returns>
        private bool RefreshData(int Progress, List<PropsPane> panes)
        {
            // Runs on the control's thread. The IsDisposed check covers a chart closed while rows
            // are still streaming. A Progress of -1 removes the progress bar and any other value
            // moves it; without a progress bar only the data is redrawn.
            return CallDelegate(delegate
                                    {
                                        if (IsDisposed)
                                            return;
                                        if (panes != null)
                                            SetData(panes);

                                        if (pb != null)
                                        {
                                            if (Progress == -1)
                                            {
                                                pb.Dispose();
                                                pb = null;
                                            }
                                            else
                                                pb.Position = Progress;
                                        }
                                    }, this);
        }


        /// <summary>
        /// The bar sits vertically centred with 20 px margins and is anchored left and right, so it
        /// stretches with the chart; its maximum is the total row count from the first pass.
        /// </summary>
        private void CreateProgressBar(int max)
        {
            //добавляем прогресс бар
            pb = new DevExpress.XtraEditors.ProgressBarControl();
            pb.Parent = this;
            pb.Location = new System.Drawing.Point(20, (Height - pb.Height)/2);
            pb.Anchor =
                System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pb.Width = Width - 40;
            pb.Position = 0;
            pb.Properties.Maximum = max;
            pb.Properties.ShowTitle = true;
            pb.BringToFront();
        }

        /// <summary>
        /// When every pane shares one unit, it is put in brackets and appended to the panel title
        /// and tab text; otherwise unit is null and only the axes show units. Without a DockManager
        /// a bare control is built with no panel and no progress bar.
        /// </summary>
        private static StatsGraf CreateGraf(DockManager DM, ContainerControl frm, SmpMeasNameDB record, int max, bool showPanel, PropsGraf pg, bool isNL)
        {

            SimpleDelegate sd = null;
            StatsGraf graf = null;
            
            string unit = null;
            string[] units = pg.GetUnits(ref unit);
            if (unit != null)
                unit = "[" + unit + "]";

            //добавляем панель
            if (DM == null)
            {
                graf = new StatsGraf(isNL);
                graf.Unit = units;
                graf.SetData(pg.Panes);
            }
            else
            {
                if (sd == null)
                {
                    // The panel and chart are created inside this delegate so that they are made
                    // on the form's thread. graf is assigned inside it and is set before return,
                    // because CallDelegate runs it either through synchronous Invoke or directly.
                    sd = () =>
                             {
                                 DockPanel panel = DM.AddPanel(DockingStyle.Bottom);
                                 // Later panels become tabs of the first root panel; the first
                                 // panel gets a very large height, which the docking layout then
                                 // limits to the space available.
                                 if (DM.Panels.Count > 1)
                                     panel.DockAsTab(DM.RootPanels[0]);
                                 else
                                     panel.Height = 10000;
                                 panel.Text = global::StatsGraf.eplug.Resources.Translation.StatsGraf + ": " + record.MeasurementPath + unit;
                                 panel.TabText = global::StatsGraf.eplug.Resources.Translation.SG + ":" + record.MeasurementPath + unit;

                                 graf = new StatsGraf(isNL);
                                 graf.Unit = units;
                                 graf.SetData(pg.Panes);
                                 graf.Dock = DockStyle.Fill;
                                 //так как у нас в создании графика есть прогресс бар, то нужно, чтобы его
                                 //родителем была форма для одного. И для второго - чтобы прогресс бар центровался.
                                 graf.CreateProgressBar(max);

                                 panel.Controls.Add(graf);
                                 if (showPanel)
                                     panel.Show();

                             };
                }
                // Created on the main form's thread so the new panel and chart belong to the
                // form's thread.
                CallDelegate(sd, frm);
                
            }
            return graf;
        }


        /// <summary>
        /// Runs Del on the control's thread when the call comes from another thread and the handle
        /// exists, and returns true only in that case. An InvalidOperationException thrown by Del
        /// inside Invoke is caught there and rethrown here on the caller's thread. If Invoke itself
        /// throws that exception, Del runs directly on the calling thread instead.
        /// </summary>
        private static bool CallDelegate(SimpleDelegate Del, Control cntrl)
        {
            bool inv = false;
            InvalidOperationException ioe = null;
            SimpleDelegate sd = () =>
             {
                 try
                 {
                     Del();
                 }
                 catch (InvalidOperationException ex)
                 {
                     ioe = ex;
                 }
             };

            // With no control, no need to marshal, or no handle yet, Del simply runs on the
            // current thread.
            if ((cntrl != null) && cntrl.InvokeRequired && cntrl.IsHandleCreated)
            {
                try
                {
                    cntrl.Invoke(sd);
                    inv = true;
                }
                catch (InvalidOperationException)
                {
                    Del();
                }
                //нужно, чтобы не было зависимости от рекаверов в два слоя
                if (ioe != null)
                    throw ioe;
            }
            else
                Del();

            return inv;
        }

        /// <summary>
        /// Index 0 is the main Y axis and 1 to 4 map to SecondaryAxesY[index - 1], the same
        /// indexing as panes, Unit and mul.
        /// </summary>
        private AxisYBase GetAxY(int index)
        {
            if (index == 0)
            {
                return ((XYDiagram) chartControl1.Diagram).AxisY;
            }
            return ((XYDiagram) chartControl1.Diagram).SecondaryAxesY[index - 1];
        }


        /// <summary>
        /// Same index mapping as GetAxY, applied to the X axes.
        /// </summary>
        private AxisXBase GetAxX(int index)
        {
            if (index == 0)
            {
                return ((XYDiagram) chartControl1.Diagram).AxisX;
            }
            return ((XYDiagram) chartControl1.Diagram).SecondaryAxesX[index - 1];
        }


        private void chartControl1_Zoom(object sender, ChartZoomEventArgs e)
        {
            //костыль.  иначе ограничения на юниты не работают.
            rangechanged = true;
        }

        private void chartControl1_Scroll(object sender, ChartScrollEventArgs e)
        {
            //костыль.  иначе ограничения на юниты не работают.
            rangechanged = true;
        }

        /// <summary>
        /// Set by SetData, zoom and scroll, and cleared by the next axis-label draw after the
        /// prefixes are recomputed.
        /// </summary>
        private bool rangechanged = false;


        /// <summary>
        /// When ranges changed, the larger absolute end of each Y axis range picks the prefix
        /// through GetPrefixUnit, which also writes mul[i]; a range of -250 to 120 uses 250. The
        /// prefix is shown as the title of that pane's X axis.
        /// </summary>
        private void chartControl1_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            if (rangechanged)
            {
                for (int i = 0; i < 5; i++)
                {
                    AxisYBase Y = GetAxY(i);
                    //узнаем макс. и мин. значения по оси и определяем, что там, мили или кило
                    double m1 = Y.Range.MaxValueInternal;
                    double m2 = Y.Range.MinValueInternal;
                    if (m1 < 0.0)
                        m1 = -m1;
                    if (m2 < 0.0)
                        m2 = -m2;
                    if (m2 > m1)
                        m1 = m2;

                    string prefix = KMBConvert.GetPrefixUnit(Unit[i], (float) m1, ref mul[i]);

                    ((Axis2D) GetAxX(i)).Title.Text = "[" + prefix + "]";
                }
                rangechanged = false;
            }
            //обрабатываем данный для правильного минирования.
            if (e.Item.Axis is SecondaryAxisY)
            {
                // Secondary Y axes have AxisID 0 to 3, which map to mul indexes 1 to 4; the main Y
                // axis uses mul[0]. The label shows the raw value times that multiplier.
                e.Item.Text = (e.Item.AxisValueInternal*mul[(e.Item.Axis as SecondaryAxisY).AxisID + 1]).ToString();
                return;
            }
            if (e.Item.Axis is AxisY)
            {
                e.Item.Text = (e.Item.AxisValueInternal*mul[0]).ToString();
                return;
            }
        }

        private void SetFromPalette(Series s, PaletteEntry palette)
        {
            // Only bar views are recoloured: a right-to-left gradient from the palette entry's
            // Color to its Color2.
            BarSeriesView bs = s.View as BarSeriesView;
            if (bs != null)
            {
                bs.Color = palette.Color;
                bs.FillStyle.FillMode = FillMode.Gradient;
                RectangleGradientFillOptions fo = bs.FillStyle.Options as RectangleGradientFillOptions;
                fo.GradientMode = RectangleGradientMode.RightToLeft;
                fo.Color2 = palette.Color2;
            }
        }

        private void chartControl1_Resize(object sender, EventArgs e)
        {
            // Keeps the non-licence annotation centred. Each indent is half the leftover space,
            // clamped at zero, so with a chart 821 wide and an annotation 300 wide the left indent
            // is 260.
            TextAnnotation ann = chartControl1.Annotations[0] as TextAnnotation;
            if (ann.Visible)
            {
                FreePosition p = ann.ShapePosition as FreePosition;
                int indent = (chartControl1.Width - ann.Width)/2;
                if (indent < 0)
                    indent = 0;
                p.InnerIndents.Left = indent;
                indent = (chartControl1.Height - ann.Height)/2;
                if (indent < 0)
                    indent = 0;
                p.InnerIndents.Top = indent;
            }
        }
    }
}
