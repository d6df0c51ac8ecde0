/*
 * Turns archive rows into per-phase power quantities, accumulates them over report intervals and
 * renders the results as DevExpress report tables. PowerCalc resolves, once per row type, which of
 * up to eight phases the row carries and keeps a PowerVals per phase, which reads its raw values
 * and derives the rest. PowerValsSum holds one PowerValsSumPh per phase slot plus an optional
 * three-phase accumulator, and feeds each computed row into Sum fields that track count, total,
 * minimum and maximum. AddToReport then prints either the mean or the signed peak of each Sum, one
 * table for the single phases and one for the three-phase values.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using KMB.Structures;
using System.Drawing;
using KMB.Types;

namespace PowerReport.eplug
{
  /// <summary>
  /// Holds the per-phase calculators for the most recently seen row type and refills them from each
  /// row passed to Calculate.
  /// </summary>
  public class PowerCalc
  {
    /// <summary>
    /// Only the phases whose properties were all found on the current row type; empty until
    /// Calculate has seen a row, and its order is by phase index.
    /// </summary>
    public PowerVals[] Phases;
    /// <summary>
    /// Row type for which Phases was built; a different type triggers a rebuild.
    /// </summary>
    public Type oType;

    /// <summary>
    /// Расчет результатов для заданной строки архива
    /// </summary>
    /// <param name="row">строка</param>
    /// <returns>все удалось посчитать</returns>
    public bool Calculate(KmbStructure row)
    {
      // Rows of any other kind are rejected before any state changes, so Phases keeps the values
      // from the previous row.
      if (!(row is ENVIS.Model.UniArchiveBase))
        return false;

      Type t = row.GetType();
      // Property lookup happens only when the row type changes; rows of the same type reuse the
      // resolved descriptors, so Calc can read values without searching again.
      if (oType != t)
      {
        List<PowerVals> pv = new List<PowerVals>();
        PowerVals p;
        // Tries phase indexes 0 to 7 and keeps only those the type fully supports, so a
        // three-phase row type typically yields three entries and the array can also end up empty.
        for (int i = 0; i < 8; i++)
        {
          p = new PowerVals(i);
          if (p.SetProps(t))
            pv.Add(p);
        }
        Phases = pv.ToArray();
        oType = t;
      }

      // Overwrites every kept PowerVals with values from this row; callers must read or accumulate
      // them before the next Calculate.
      foreach (PowerVals PV in Phases)
        PV.Calc(row);

      return true;
    }
  }

  /// <summary>
  /// Values of one phase for one row: voltage, current, active and reactive power are read from the
  /// row, and the harmonic, apparent, distortion and factor values are derived from them in Calc.
  /// </summary>
  public class PowerVals
  {
    public int Phase;
    public string PhaseStr;
    /// <summary>
    /// V, I, P and Q are the total values and V1, I1, P1, Q1 the fundamental ones read from the
    /// row; every other float is computed in Calc.
    /// </summary>
    public float V;
    public float VH;
    public float V1;
    public float THDV;
    public float I;
    public float IH;
    public float I1;
    public float THDI;

    public float P;
    public float P1;
    public float PH;

    public float Q;
    public float Q1;

    public float S;
    public float S1;
    public float SN;
    public float DI;
    public float DV;
    public float SH;
    public float DH;
    public float N;

    public float PF1;
    public float PF;
    public float SNS1;

    /// <summary>
    /// Descriptors resolved by SetProps for the row type; Calc dereferences them without null
    /// checks, so it may only run after SetProps returned true.
    /// </summary>
    PropertyDescEx propV;
    PropertyDescEx propV1;

    PropertyDescEx propI;
    PropertyDescEx propI1;

    PropertyDescEx propP;
    PropertyDescEx propP1;

    PropertyDescEx propQ;
    PropertyDescEx propQ1;

    /// <summary>
    /// PhaseStr is one-based, so phase index 0 looks up names such as "U_avg_U1_C".
    /// </summary>
    public PowerVals(int Phase)
    {
      this.Phase = Phase;
      PhaseStr = (Phase + 1).ToString();
    }

    /// <summary>
    /// Resolves all eight descriptors for this phase on type t and returns true only if every one
    /// was found.
    /// </summary>
    public bool SetProps(Type t)
    {
      // Called before any GetByName2 lookup for this type.
      PropertyDescEx.GetProperties(t, null);

      // The do/while(false) block lets the first missing quantity break out to the shared return
      // false.
      do
      {
        // The total voltage has a single name pattern; each fundamental value has a second pattern
        // tried when the first is absent.
        propV = PropertyDescEx.GetByName2("U_avg_U" + PhaseStr + "_C", t);
        propV1 = PropertyDescEx.GetByName2("Harmonics/Ufh_U_" + PhaseStr + "fh_C", t);
        if (propV1 == null)
          propV1 = PropertyDescEx.GetByName2("Fund. Harmonic_U_" + PhaseStr + "fh_C", t);
        if (propV == null || propV1 == null)
          break;

        propI = PropertyDescEx.GetByName2("I_avg_I" + PhaseStr + "_C", t);
        propI1 = PropertyDescEx.GetByName2("Harmonics/Ifh_I_" + PhaseStr + "fh_C", t);
        if (propI1 == null)
          propI1 = PropertyDescEx.GetByName2("Fund. Harmonic_I_" + PhaseStr + "fh_C", t);
        if (propI == null || propI1 == null)
          break;

        propP = PropertyDescEx.GetByName2("P_avg_P" + PhaseStr + "_C", t);
        propP1 = PropertyDescEx.GetByName2("Harmonics/Pfh_avg_Pfh" + PhaseStr + "_C", t);
        if (propP1 == null)
          propP1 = PropertyDescEx.GetByName2("Pfh_avg_Pfh" + PhaseStr + "_C", t);
        if (propP == null || propP1 == null)
          break;

        propQ = PropertyDescEx.GetByName2("Q_avg_Q" + PhaseStr + "_C", t);
        propQ1 = PropertyDescEx.GetByName2("Harmonics/Qfh_avg_Qfh" + PhaseStr + "_C", t);
        if (propQ1 == null)
          propQ1 = PropertyDescEx.GetByName2("Qfh_avg_Qfh" + PhaseStr + "_C", t);
        if (propQ == null || propQ1 == null)
          break;

        return true;
      }
      while (false);

      return false;
    }

    /// <summary>
    /// Returns sqrt(a² − b²) when a has the larger magnitude, else 0, so signs of the inputs do not
    /// matter and the result is never negative; for a = 5, b = 3 it is 4, for a = 3, b = 5 it is 0.
    /// </summary>
    private float SqrtAB(float a, float b)
    {
      a *= a;
      b *= b;
      if (a > b)
        return (float)Math.Sqrt(a - b);
      else
        return 0;
    }

    /// <summary>
    /// Reads the raw values for this phase from the row and derives the remaining quantities.
    /// </summary>
    public void Calc(KmbStructure row)
    {
      // The descriptor returns object, so the unboxing cast succeeds only if the stored value is a
      // float.
      V = (float)propV.GetValue(row);
      V1 = (float)propV1.GetValue(row);
      // The harmonic part is what remains of the total after removing the fundamental: V = 230, V1
      // = 229 gives VH = sqrt(52900 − 52441) ≈ 21.42 and THDV ≈ 0.0935.
      VH = SqrtAB(V, V1);
      // With V1 = 0 this float division yields infinity or NaN instead of throwing.
      THDV = VH / V1;

      I = (float)propI.GetValue(row);
      I1 = (float)propI1.GetValue(row);
      IH = SqrtAB(I, I1);
      THDI = IH / I1;

      P = (float)propP.GetValue(row);
      P1 = (float)propP1.GetValue(row);
      // PH can be negative when the fundamental active power exceeds the total.
      PH = P - P1;

      Q = (float)propQ.GetValue(row);
      Q1 = (float)propQ1.GetValue(row);

      // Apparent powers are products of magnitudes; SN is the part of S not explained by the
      // fundamental S1, and DI, DV, SH combine fundamental and harmonic parts of voltage and
      // current.
      S = V * I;
      S1 = V1 * I1;
      SN = SqrtAB(S, S1);
      DI = V1 * IH;
      DV = VH * I1;
      SH = VH * IH;
      // DH and N use SqrtAB too, so they are 0 whenever PH exceeds SH or P exceeds S in magnitude.
      DH = SqrtAB(SH, PH);
      N = SqrtAB(S, P);

      // The three ratios divide by S1 or S, so a zero apparent power gives infinity or NaN here.
      PF1 = P1 / S1;
      PF = P / S;
      SNS1 = SN / S1;
    }
  }

  /// <summary>
  /// Running statistics for one quantity; it is a mutable struct, so Add changes the stored
  /// instance only when called on a field or array element, not on a copy held in a local or
  /// returned by a property.
  /// </summary>
  public struct Sum
  {
    public float sum;
    public int cnt;
    public float max;
    public float min;

    /// <summary>
    /// Arguments are (min, max); callers pass Single.MaxValue as min and Single.MinValue as max so
    /// the first accepted value replaces both.
    /// </summary>
    public Sum(float min, float max)
    {
      this.max = max;
      this.min = min;
      this.cnt = 0;
      this.sum = 0;
    }

    public void Add(float val)
    {
      // Values rejected by IsNaNInfinityOrMaxMin change neither extremes nor count, so ratios from
      // a zero divisor do not enter the statistics.
      if (!val.IsNaNInfinityOrMaxMin())
      {
        if (val > max)
          max = val;
        if (val < min)
          min = val;
        sum += val;
        cnt++;
      }
    }

    /// <summary>
    /// Signed extreme with the larger magnitude: for max = 3 and min = −5 it returns −5; on equal
    /// magnitudes min wins; with no accepted values it returns negative infinity.
    /// </summary>
    public float maxAbs
    {
      get
      {
        if (cnt > 0)
          if (Math.Abs(max) > Math.Abs(min))
            return max;
          else
            return min;
        else
          return Single.NegativeInfinity;
      }
    }

    /// <summary>
    /// Arithmetic mean of accepted values, or negative infinity when none were accepted.
    /// </summary>
    public float val
    {
      get
      {
        if (cnt > 0)
          return sum / cnt;
        else
          return Single.NegativeInfinity;
      }
    }

  }

  /// <summary>
  /// Accumulates fifteen derived quantities of one phase over many rows; V, I, Q and the THD ratios
  /// are not collected here.
  /// </summary>
  public class PowerValsSumPh
  {
    public int Phase;
    public Sum S;
    public Sum S1;
    public Sum SN;
    public Sum SH;

    public Sum P;
    public Sum P1;
    public Sum PH;

    public Sum N;
    public Sum Q1;

    public Sum DI;
    public Sum DV;
    public Sum DH;

    public Sum PF1;
    public Sum PF;
    public Sum SNS1;

    /// <summary>
    /// Every Sum starts empty with inverted extremes.
    /// </summary>
    public PowerValsSumPh()
    {
      S = new Sum(Single.MaxValue, Single.MinValue);
      S1 = new Sum(Single.MaxValue, Single.MinValue);
      SN = new Sum(Single.MaxValue, Single.MinValue);
      SH = new Sum(Single.MaxValue, Single.MinValue);

      P = new Sum(Single.MaxValue, Single.MinValue);
      P1 = new Sum(Single.MaxValue, Single.MinValue);
      PH = new Sum(Single.MaxValue, Single.MinValue);
      N = new Sum(Single.MaxValue, Single.MinValue);
      Q1 = new Sum(Single.MaxValue, Single.MinValue);

      DI = new Sum(Single.MaxValue, Single.MinValue);
      DV = new Sum(Single.MaxValue, Single.MinValue);
      DH = new Sum(Single.MaxValue, Single.MinValue);
      PF = new Sum(Single.MaxValue, Single.MinValue);
      PF1 = new Sum(Single.MaxValue, Single.MinValue);
      SNS1 = new Sum(Single.MaxValue, Single.MinValue);
    }

    /// <summary>
    /// The Sum members are fields, so each Add updates the stored struct in place.
    /// </summary>
    public void Add(PowerVals vals)
    {
      P.Add(vals.P);
      P1.Add(vals.P1);
      PH.Add(vals.PH);
      Q1.Add(vals.Q1);

      S.Add(vals.S);
      S1.Add(vals.S1);
      SN.Add(vals.SN);
      DI.Add(vals.DI);
      DV.Add(vals.DV);
      SH.Add(vals.SH);
      DH.Add(vals.DH);
      N.Add(vals.N);

      PF1.Add(vals.PF1);
      PF.Add(vals.PF);
      SNS1.Add(vals.SNS1);
    }
  }


  /// <summary>
  /// Aggregates for one report interval, identified by its time and record id, holding per-phase
  /// sums, a three-phase sum, or both.
  /// </summary>
  public class PowerValsSum
  {
    public int RecID;
    public DateTime eTime;

    public PowerValsSumPh[] Phases;
    public Power3PSum P3;

    /// <summary>
    /// Phases has eight slots to match the phase indexes 0 to 7 used by PowerCalc; a null Phases or
    /// P3 means that kind of data is not collected for this interval.
    /// </summary>
    public PowerValsSum(DateTime eTime, int RecID, bool phases, bool ph3)
    {
      this.RecID = RecID;
      this.eTime = eTime;
      if(phases)
      {
      Phases = new PowerValsSumPh[8];
      for (int i = 0; i < Phases.Length; i++)
        Phases[i] = new PowerValsSumPh();
      }
      if (ph3)
        P3 = new Power3PSum();
    }

    /// <summary>
    /// Uses the active power count as the sign that a slot received data; true if any phase slot or
    /// the three-phase sum has at least one accepted P.
    /// </summary>
    public bool AnyData
    {
      get
      {
        if (Phases != null)
          foreach (PowerValsSumPh P in Phases)
            if (P != null && P.P.cnt > 0)
              return true;

        if (P3 != null && P3.P.cnt > 0)
          return true;

        return false;
      }
    }

    /// <summary>
    /// Routes each computed phase to its slot by Phase index, which requires the object to be built
    /// with phases set.
    /// </summary>
    public void Add(PowerCalc pwr)
    {
      foreach (PowerVals vals in pwr.Phases)
        Phases[vals.Phase].Add(vals);
    }

    /// <summary>
    /// Requires the object to be built with ph3 set, since P3 is otherwise null.
    /// </summary>
    public void Add3P(Power3PCalc pwr)
    {
      P3.Add(pwr);
    }

    /// <summary>
    /// Comparison for sorting by interval time, with RecID breaking ties so equal times keep a
    /// stable order.
    /// </summary>
    public static int SortByDate(PowerValsSum a, PowerValsSum b)
    {
      int r = a.eTime.CompareTo(b.eTime);
      if (r == 0)
        r = a.RecID.CompareTo(b.RecID);
      return r;
    }

    /// <summary>
    /// Appends this interval to the report: y is the report-level cursor for panels and yy the
    /// cursor inside the current panel, both passed by ref so successive calls stack their output.
    /// </summary>
    public void AddToReport(KMB.GUILib.TT.Reports.XtraReport_TT report, ENVIS.Model.SmpMeasNameDB rec, XRLabel parBookMark, ENVIS.Model.ReportInterval interval,
                            ref float y, bool bookmark, bool phases, bool ph3, bool max, XRPanel panel, ref float yy, string cultureName, bool isNL)
    {
      // A caller without a panel gets a new one placed 20 units below y, and yy restarts at the
      // panel top.
      if (panel == null)
      {
        panel = new XRPanel();
        panel.WidthF = 650;
        panel.HeightF = 10;
        panel.LocationF = new DevExpress.Utils.PointFloat(0, y += 20);
        report.Detail.Controls.Add(panel);
        yy = 0;
      }

      DateTime t = eTime;
      // The interval may adjust t from eTime; the adjusted time is only used for the caption text.
      interval.SubInterval(eTime, ref t);


      XRControlCollection xrl = panel.Controls;

      // CreateLabels advances yy past the caption, so the tables start below it.
      xrl.Add(KMB.GUILib.TT.Reports.Report_UT.CreateLabels(rec.MeasurementPath, interval.TimeToString(t), ref yy, parBookMark, bookmark));

      bool anyP = false;
      if (phases)
      {

        List<string> headers = new List<string>();
        List<PowerValsSumPh> vals = new List<PowerValsSumPh>();

        headers.Add(Resources.Translation.Quantity);

        // A phase gets a column only if its slot exists and its active power received data;
        // headers show the phase one-based, so slot 0 appears as phase 1.
        if (Phases[0] != null && Phases[0].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 1));
          vals.Add(Phases[0]);
        }
        if (Phases[1] != null && Phases[1].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 2));
          vals.Add(Phases[1]);
        }
        if (Phases[2] != null && Phases[2].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 3));
          vals.Add(Phases[2]);
        }
        if (Phases[3] != null && Phases[3].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 4));
          vals.Add(Phases[3]);
        }
        if (Phases[4] != null && Phases[4].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 5));
          vals.Add(Phases[4]);
        }
        if (Phases[5] != null && Phases[5].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 6));
          vals.Add(Phases[5]);
        }
        if (Phases[6] != null && Phases[6].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 7));
          vals.Add(Phases[6]);
        }
        if (Phases[7] != null && Phases[7].P.cnt > 0)
        {
          headers.Add(String.Format(Resources.Translation.Phase0, 8));
          vals.Add(Phases[7]);
        }

        if (headers.Count > 0)
        {
          anyP = true;
          int colls = vals.Count;
          float[] P = new float[colls];
          float[] P1 = new float[colls];
          float[] PH = new float[colls];
          float[] N = new float[colls];
          float[] Q1 = new float[colls];
          float[] DI = new float[colls];
          float[] DV = new float[colls];
          float[] DH = new float[colls];
          float[] S = new float[colls];
          float[] S1 = new float[colls];
          float[] SN = new float[colls];
          float[] SH = new float[colls];
          float[] PF = new float[colls];
          float[] PF1 = new float[colls];
          float[] SNS1 = new float[colls];

          // max selects the signed peak of each quantity, otherwise the mean over the interval.
          if (max)
          {
            for (int i = 0; i < colls; i++)
            {
              P[i] = vals[i].P.maxAbs;
              P1[i] = vals[i].P1.maxAbs;
              PH[i] = vals[i].PH.maxAbs;
              N[i] = vals[i].N.maxAbs;
              Q1[i] = vals[i].Q1.maxAbs;
              DI[i] = vals[i].DI.maxAbs;
              DV[i] = vals[i].DV.maxAbs;
              DH[i] = vals[i].DH.maxAbs;
              S[i] = vals[i].S.maxAbs;
              S1[i] = vals[i].S1.maxAbs;
              SN[i] = vals[i].SN.maxAbs;
              SH[i] = vals[i].SH.maxAbs;
              PF[i] = vals[i].PF.maxAbs;
              PF1[i] = vals[i].PF1.maxAbs;
              SNS1[i] = vals[i].SNS1.maxAbs;
            }
          }
          else
          {
            for (int i = 0; i < colls; i++)
            {
              P[i] = vals[i].P.val;
              P1[i] = vals[i].P1.val;
              PH[i] = vals[i].PH.val;
              N[i] = vals[i].N.val;
              Q1[i] = vals[i].Q1.val;
              DI[i] = vals[i].DI.val;
              DV[i] = vals[i].DV.val;
              DH[i] = vals[i].DH.val;
              S[i] = vals[i].S.val;
              S1[i] = vals[i].S1.val;
              SN[i] = vals[i].SN.val;
              SH[i] = vals[i].SH.val;
              PF[i] = vals[i].PF.val;
              PF1[i] = vals[i].PF1.val;
              SNS1[i] = vals[i].SNS1.val;
            }
          }

          // Twenty-one rows: row 0 holds the headers and rows 1, 5, 11, 16 and 19 are section
          // headings, leaving the others for quantities; column 0 is the quantity name, followed
          // by one column per phase shown.
          var tPh = new KMB.GUILib.TT.Reports.Report_UT(21, colls + 1, 1);
          for (int i = 1; i < 21; i++)
            tPh.Table.Rows[i].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

          tPh.SetText(0, headers.ToArray());

          // Each section heading row is merged across the phase columns, left aligned and given
          // the header color.
          tPh.MergeCells(1, 0, colls);
          tPh.SetText(1, Resources.Translation.Active);
          tPh.Table.Rows[1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
          tPh.SetRowBackColor(1, KMB.GUILib.TT.Reports.Report_UT.HeaderColor);

          // Each SetRow call scales its whole row with one unit prefix chosen from the largest
          // magnitude among the phase columns.
          SetRow("P", "W", P, 2, tPh);
          SetRow("P1", "W", P1, 3, tPh);
          SetRow("PH", "W", PH, 4, tPh);

          tPh.MergeCells(5, 0, colls);
          tPh.SetText(5, Resources.Translation.Nonactive);
          tPh.Table.Rows[5].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
          tPh.SetRowBackColor(5, KMB.GUILib.TT.Reports.Report_UT.HeaderColor);


          SetRow("N", "var", N, 6, tPh);
          SetRow("Q1", "var", Q1, 7, tPh);
          SetRow("DI", "var", DI, 8, tPh);
          SetRow("DV", "var", DV, 9, tPh);
          SetRow("DH", "var", DH, 10, tPh);

          tPh.MergeCells(11, 0, colls);
          tPh.SetText(11, Resources.Translation.Apparent);
          tPh.Table.Rows[11].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
          tPh.SetRowBackColor(11, KMB.GUILib.TT.Reports.Report_UT.HeaderColor);


          SetRow("S", "VA", S, 12, tPh);
          SetRow("S1", "VA", S1, 13, tPh);
          SetRow("SN", "VA", SN, 14, tPh);
          SetRow("SH", "VA", SH, 15, tPh);

          tPh.MergeCells(16, 0, colls);
          tPh.SetText(16, Resources.Translation.LineUtilization);
          tPh.Table.Rows[16].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
          tPh.SetRowBackColor(16, KMB.GUILib.TT.Reports.Report_UT.HeaderColor);

          SetRow("PF", null, PF, 17, tPh);
          SetRow("PF1", null, PF1, 18, tPh);

          tPh.MergeCells(19, 0, colls);
          tPh.SetText(19, Resources.Translation.HarmonicPollution);
          tPh.Table.Rows[19].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
          tPh.SetRowBackColor(19, KMB.GUILib.TT.Reports.Report_UT.HeaderColor);

          SetRow("SN/S1", null, SNS1, 20, tPh);

          // The non-licence text is placed at the table's future top and height, so it overlays
          // the table area.
          if (isNL) xrl.Add(KMB.GUILib.TT.Reports.Report_UT.CreateNonLicenceText(yy, tPh.Table.HeightF));
          tPh.Table.TopF = yy;
          tPh.Table.LeftF = 0;
          // Leaves a 15-unit gap before anything else drawn in this panel.
          yy += tPh.Table.HeightF + 15;
          xrl.Add(tPh.Table);
        }
      }

      // The ph3 check comes first, so P3 is not read when the three-phase sum was not created.
      if (ph3 && P3.P.cnt > 0)
      {
        // When a phase table was drawn, the three-phase table goes onto a fresh panel below;
        // otherwise it shares the panel with the caption.
        if (anyP)
        {
          panel = new XRPanel();
          panel.WidthF = 650;
          panel.HeightF = 10;
          panel.LocationF = new DevExpress.Utils.PointFloat(0, y += 20);
          report.Detail.Controls.Add(panel);
          xrl = panel.Controls;
          yy = 0;
        }

        // Thirteen rows by eight columns; a larger third argument is passed for the de-DE culture.
        var tP3 = new KMB.GUILib.TT.Reports.Report_UT(13, 8, cultureName == "de-DE" ? 2.25f : 1.7f);
        tP3.MergeCells(0, 2, 4);
        tP3.MergeCells(0, 3, 5);
        // The header row groups the columns under combined, fundamental and non-fundamental
        // headings by merging cells 2 to 4 and 3 to 5.
        tP3.SetText(0, Resources.Translation.Quantity + "/" + Resources.Translation.Indicator, Resources.Translation.Combined, Resources.Translation.FundamentalPowers, Resources.Translation.NonfundamentalPowers);



        tP3.SetText(1, Resources.Translation.Apparent);
        tP3.SetText(2, null);

        tP3.SetText(3, Resources.Translation.Active);
        tP3.MergeCells(3, 2, 4);
        tP3.MergeCells(3, 3, 5);
        tP3.SetText(4, null);

        tP3.MergeCells(4, 2, 4);
        tP3.MergeCells(4, 3, 5);
        tP3.SetText(5, Resources.Translation.Nonactive);
        tP3.MergeCells(5, 2, 4);
        tP3.SetText(6, null);
        tP3.MergeCells(6, 2, 4);

        tP3.SetText(7, Resources.Translation.LineUtilization);
        tP3.MergeCells(7, 2, 4);
        tP3.MergeCells(7, 3, 5);
        tP3.SetText(8, null);
        tP3.MergeCells(8, 2, 4);
        tP3.MergeCells(8, 3, 5);

        tP3.SetText(9, Resources.Translation.HarmonicPollution);
        tP3.MergeCells(9, 2, 4);
        tP3.MergeCells(9, 3, 5);
        tP3.SetText(10, null);
        tP3.MergeCells(10, 2, 4);
        tP3.MergeCells(10, 3, 5);

        tP3.SetText(11, Resources.Translation.LoadUnbalance);
        tP3.MergeCells(11, 2, 4);
        tP3.MergeCells(11, 3, 5);
        tP3.SetText(12, null);
        tP3.MergeCells(12, 2, 4);
        tP3.MergeCells(12, 3, 5);

        Color c200 = Color.FromArgb(200, 255, 200);
        // Rows 1, 3, …, 11 are light green, left-aligned name rows and the rows below them are
        // white value rows; SetValCel relies on this by writing the value one row below the name.
        for (int i = 1; i < 13; i += 2)
        {
          tP3.SetRowBackColor(i, c200);
          tP3.Table.Rows[i].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
          tP3.SetRowBackColor(i + 1, Color.White);
        }

        // As for the phase table, max chooses signed peaks over means.
        if (max)
        {
          // Arguments after the value are the name row and the column; each value lands in the
          // same column one row lower.
          SetValCel("Se", "VA", P3.Se.maxAbs, 1, 1, tP3);
          SetValCel("Se1", "VA", P3.Se1.maxAbs, 1, 2, tP3);
          SetValCel("S1⁺", "VA", P3.S1Plus.maxAbs, 1, 3, tP3);
          SetValCel("S1U", "VA", P3.S1U.maxAbs, 1, 4, tP3);          
          SetValCel("SeN", "VA", P3.SeN.maxAbs, 1, 5, tP3);
          SetValCel("SeH", "VA", P3.SeH.maxAbs, 1, 7, tP3);
          SetValCel("P", "W", P3.P.maxAbs, 3, 1, tP3);
          SetValCel("P1⁺", "W", P3.P1Plus.maxAbs, 3, 2, tP3);
          SetValCel("PH", "W", P3.PH.maxAbs, 3, 3, tP3);
          SetValCel("N", "var", P3.N.maxAbs, 5, 1, tP3);
          SetValCel("Q1⁺", "var", P3.Q1Plus.maxAbs, 5, 2, tP3);
          SetValCel("DeI", "var", P3.DeI.maxAbs, 5, 3, tP3);
          SetValCel("DeV", "var", P3.DeV.maxAbs, 5, 4, tP3);
          SetValCel("DeH", "var", P3.DeH.maxAbs, 5, 5, tP3);
          SetValCel("PF", null, P3.PF.maxAbs, 7, 1, tP3);
          SetValCel("PF1⁺", null, P3.PFPlus.maxAbs, 7, 2, tP3);
          SetValCel("SeN/Se1", null, P3.SeNSe1.maxAbs, 9, 3, tP3);
          SetValCel("S1U/S1⁺", null, P3.S1US1Plus.maxAbs, 11, 2, tP3);
        }
        else
        {
          SetValCel("Se", "VA", P3.Se.val, 1, 1, tP3);
          SetValCel("Se1", "VA", P3.Se1.val, 1, 2, tP3);
          SetValCel("S1⁺", "VA", P3.S1Plus.val, 1, 3, tP3);
          SetValCel("S1U", "VA", P3.S1U.val, 1, 4, tP3);          
          SetValCel("SeN", "VA", P3.SeN.val, 1, 5, tP3);
          SetValCel("SeH", "VA", P3.SeH.val, 1, 7, tP3);
          SetValCel("P", "W", P3.P.val, 3, 1, tP3);
          SetValCel("P1⁺", "W", P3.P1Plus.val, 3, 2, tP3);
          SetValCel("PH", "W", P3.PH.val, 3, 3, tP3);
          SetValCel("N", "var", P3.N.val, 5, 1, tP3);
          SetValCel("Q1⁺", "var", P3.Q1Plus.val, 5, 2, tP3);
          SetValCel("DeI", "var", P3.DeI.val, 5, 3, tP3);
          SetValCel("DeV", "var", P3.DeV.val, 5, 4, tP3);
          SetValCel("DeH", "var", P3.DeH.val, 5, 5, tP3);
          SetValCel("PF", null, P3.PF.val, 7, 1, tP3);
          SetValCel("PF1⁺", null, P3.PFPlus.val, 7, 2, tP3);
          SetValCel("SeN/Se1", null, P3.SeNSe1.val, 9, 3, tP3);
          SetValCel("S1U/S1⁺", null, P3.S1US1Plus.val, 11, 2, tP3);
        }


        // Same placement and spacing rules as for the phase table.
        if (isNL) xrl.Add(KMB.GUILib.TT.Reports.Report_UT.CreateNonLicenceText(yy, tP3.Table.HeightF));
        tP3.Table.TopF = yy;
        tP3.Table.LeftF = 0;
        yy += tP3.Table.HeightF + 15;
        xrl.Add(tP3.Table);
      }
    }

    /// <summary>
    /// Fills one table row with the quantity name and one scaled value per phase column.
    /// </summary>
    void SetRow(string Name, string unit, float[] data, int row, KMB.GUILib.TT.Reports.Report_UT t)
    {
      // Looks for the largest absolute value; a column with no accepted values arrives as negative
      // infinity and enters this scan as positive infinity.
      float max = 0;
      int colls = data.Length;
      for (int i = 0; i < colls; i++)
      {
        float f = data[i];
        if (f < 0)
          f = -f;

        if (max < f)
          max = f;
      }

      double k = 1.0;
      // GetPrefixUnit returns the unit text to show and sets k, the factor applied to every value
      // in the row.
      unit = KMBConvert.GetPrefixUnit(unit, max, ref k);

      List<string> ds = new List<string>();

      // Rows without a unit, such as the factor rows, show only the name.
      if (String.IsNullOrEmpty(unit))
        ds.Add(Name);
      else
        ds.Add(Name + " [" + unit + "]");
      // Values are multiplied by the shared factor k, so all columns of a row use the same prefix.
      for (int i = 0; i < colls; i++)
        ds.Add(KMBConvert.DoubleToString(data[i] * k, KMB.GUILib.GridFunctions.Digits));
      t.SetText(row, ds.ToArray());
    }

    /// <summary>
    /// Writes a single three-phase quantity: its name and unit into cell (row, cel) and its scaled
    /// value into the cell directly below.
    /// </summary>
    void SetValCel(string Name, string unit, float val, int row, int cel, KMB.GUILib.TT.Reports.Report_UT t)
    {

      double k = 1.0;
      // The prefix and factor are chosen from this value alone, so neighbouring cells can use
      // different prefixes.
      unit = KMBConvert.GetPrefixUnit(unit, val, ref k);

      // Only a null unit omits the brackets, and no space separates name and bracket, unlike
      // SetRow.
      t.Table.Rows[row].Cells[cel].Text = unit == null ? Name : Name + "[" + unit + "]";
      t.Table.Rows[row].Cells[cel].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
      t.Table.Rows[row].Cells[cel].Font = KMB.GUILib.TT.Reports.Report_UT.font;
      // The value row uses the same digit count as SetRow.
      t.Table.Rows[row + 1].Cells[cel].Text = KMBConvert.DoubleToString(val * k, KMB.GUILib.GridFunctions.Digits);

    }
  }
}
