/*
 * Supplies the accumulators and table builders behind the RVC report. RVCCalculator sums pairs of
 * stationary and maximum values into RVCData buckets keyed by interval start. WorstInt scans such
 * buckets for the one with the highest maximum, the highest stationary and the highest combined
 * value. Both lay out Report_UT tables at the running y offset and advance it. RVCData is a
 * mutable pair whose AddToTable writes one row and colours values above a limit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;
using KMB.Types;
using ENVIS.Model.DB;
using KMB.Structures.SMP;
using KMB.GUILib;
using KMB.GUILib.TT;
using KMB.GUILib.QT;
using KMB;
using RVCReport.eplug.Resources;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace RVCReport.eplug
{
    public partial class RVCReport : IReportPlugin
    {
		/// <summary>
		/// Tot stays null until the first entry arrives, and CreateTable treats that as empty.
		/// </summary>
		public class WorstInt
		{
            private RVCData cdata;
            private DateTime cTime;

            /// <summary>
            /// These are references to the bucket objects themselves, not copies, so later
            /// additions to a bucket also change the reported worst values.
            /// </summary>
            public RVCData Tot, Stat, Max;
            public DateTime TotT, StatT, MaxT;
            
			public WorstInt() { }
			/// <summary>
			/// Only strictly larger values replace the current worst. On a tie the entry enumerated
			/// first is kept; for example, of two buckets with stationary 3, the earlier one stays.
			/// </summary>
			public WorstInt(Dictionary<DateTime, RVCData> data)
			{
                if (data == null) return;
                var it = data.GetEnumerator();
                if (!it.MoveNext()) return;
                var kp = it.Current;
                cdata = kp.Value;
                cTime = cTime = kp.Key;
                Max = cdata;
                MaxT = cTime;
                Stat = cdata;
                StatT = cTime;
                Tot = cdata;
                TotT = cTime;
                while (it.MoveNext())
                {
                    kp = it.Current;
                    cdata = kp.Value;
                    cTime = kp.Key;
                    if (cdata.Maximum > Max.Maximum)
                    {
                        Max = cdata;
                        MaxT = cTime;
                    }
                    if (cdata.Stationary > Stat.Stationary)
                    {
                        Stat = cdata;
                        StatT = cTime;
                    }
                    // The sum criterion can pick a third bucket. For example, (2, 5) with sum 7
                    // beats (6, 0) and (0, 6) with sum 6, although neither of its parts is
                    // largest.
                    if ((cdata.Maximum + cdata.Stationary) > (Tot.Maximum + Tot.Stationary))
                    {
                        Tot = cdata;
                        TotT = cTime;
                    }
                }
			}

            /// <summary>
            /// Takes one bucket at a time. The first call seeds all three worst entries, and later
            /// calls apply the constructor's strict comparisons.
            /// </summary>
            public void Add(KeyValuePair<DateTime, RVCData> item)
            {
                cdata = item.Value;
                cTime = item.Key;
                if (Tot == null)
                {
                    Max = cdata;
                    MaxT = cTime;
                    Stat = cdata;
                    StatT = cTime;
                    Tot = cdata;
                    TotT = cTime;
                }
                else
                {
                    if (cdata.Maximum > Max.Maximum)
                    {
                        Max = cdata;
                        MaxT = cTime;
                    }
                    if (cdata.Stationary > Stat.Stationary)
                    {
                        Stat = cdata;
                        StatT = cTime;
                    }
                    if ((cdata.Maximum + cdata.Stationary) > (Tot.Maximum + Tot.Stationary))
                    {
                        Tot = cdata;
                        TotT = cTime;
                    }
                }
            }

			/// <summary>
			/// Four rows of four cells: a merged title naming the interval, then the worst
			/// stationary, worst maximum and worst sum rows. Each row shows its formatted time and
			/// both values.
			/// </summary>
			public Report_UT CreateTable(ReportInterval interval, XtraReport_TT report, ref float y)
			{
                if (Tot == null) return null;
				Report_UT table = new Report_UT(4, 4, 1f);
                table.MergeCells(0, 0, 3);
                table.Table.Rows[0].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
                table.SetText(0, String.Format(Resources.Translation.Worst0, interval.ToString()));
                table.SetText(1, Resources.Translation.WorstStationary, interval.TimeToString(StatT), Stat.Stationary.ToString(), Stat.Maximum.ToString());
                table.SetText(2, Resources.Translation.WorstMaximum, interval.TimeToString(MaxT), Max.Stationary.ToString(), Max.Maximum.ToString());
                table.SetText(3, Resources.Translation.WorstSum, interval.TimeToString(TotT), Tot.Stationary.ToString(), Tot.Maximum.ToString());
                table.Table.LocationF = new PointF(0, y);
                y = y + table.Table.Height;
				return table;
			}
        }
        
		public class RVCCalculator
		{
			public ReportInterval interval;
            public Dictionary<DateTime, RVCData> dataList;

			public RVCCalculator(ReportInterval interval)
			{
				this.interval = interval;
                dataList = new Dictionary<DateTime, RVCData>();
			}

			/// <summary>
			/// Values are summed into the bucket for time's interval start. With Hour buckets, (1,
			/// 2) at 10:15 and (3, 0) at 10:40 both land at 10:00 and give (4, 2).
			/// </summary>
			public void Add(uint Stat, uint max, DateTime time)
			{
				var timeStart = interval.GetStartOfInterval(time);
				if (dataList.TryGetValue(timeStart, out RVCData data)) // Přidat
				{
					// The bucket is a reference, so adding to it updates the dictionary entry
					// without storing it again.
					data.Add(Stat, max);
				}
				else
				{
					dataList.Add(timeStart, new RVCData(Stat, max));
				}
			}

			/// <summary>
			/// Row 0 holds the headings, row 1 the total checked against limitM, and rows 2 to 4
			/// the worst buckets checked against limit. Data rows start at 5, which is why the
			/// table has Count + 5 rows. Null is returned when there are no buckets.
			/// </summary>
			public Report_UT CreateTable(XtraReport_TT report, ref float y, RVCLimit limit, RVCLimit limitM)
			{
				if (dataList == null || dataList.Count == 0) return null;

				Report_UT table = new Report_UT(dataList.Count + 1 + 4, 3, 1.1f);
				table.SetText(0, Resources.Translation.Time, Resources.Translation.deltaUStationary, Resources.Translation.deltaUMaximum);

				int i = 5;
				RVCData tot = new RVCData(0, 0);
				WorstInt worst = new WorstInt();
                var red = Color.Red;

				foreach (KeyValuePair<DateTime, RVCData> pair in dataList) // Řádky s daty
				{
					// Data rows follow the dictionary's enumeration order and are checked against
					// the per-bucket limit.
					pair.Value.AddToTable(table, i, interval.TimeToString(pair.Key), limit, red);
					tot.Add(pair.Value);
					worst.Add(pair);
					i += 1;
				}
                // Shades the total row and the three worst rows to set them apart from the data
                // rows.
                var col = Color.FromArgb(200, 200, 255);
                for (i = 1; i <= 4; i++)
                {
                    table.Table.Rows[i].Cells[0].BackColor = col;
                    table.Table.Rows[i].Cells[1].BackColor = col;
                    table.Table.Rows[i].Cells[2].BackColor = col;
                }

                tot.AddToTable(table, 1, Resources.Translation.Total, limitM, red);

                worst.Stat.AddToTable(table, 2, Resources.Translation.WorstStationary + ": " + interval.TimeToString(worst.StatT), limit, red);
                worst.Max.AddToTable(table, 3, Resources.Translation.WorstMaximum + ": " + interval.TimeToString(worst.MaxT), limit, red);
                worst.Tot.AddToTable(table, 4, Resources.Translation.WorstSum + ": " + interval.TimeToString(worst.TotT), limit, red);
                table.Table.LocationF = new PointF(0, y);
				y = y + table.Table.Height;
				return table;
			}
		}

		/// <summary>
		/// Mutable pair, shared by reference between calculators, worst trackers and tables.
		/// </summary>
		public class RVCData
		{
			public uint Stationary;
			public uint Maximum;

			public RVCData(uint Stationary, uint Maximum)
			{
				this.Stationary = Stationary;
				this.Maximum = Maximum;
			}

			public void Add(uint Stationary, uint Maximum)
			{
				this.Stationary += Stationary;
				this.Maximum += Maximum;
			}

            public void Add(RVCData data)
            {
                Stationary += data.Stationary;
                Maximum += data.Maximum;
            }

            /// <summary>
            /// A value is coloured only when it is strictly above its limit. With a stationary
            /// limit of 5, a value of 5 stays plain while 6 takes colour c. A null limit colours
            /// nothing.
            /// </summary>
            public void AddToTable(Report_UT table, int row, string txt, RVCLimit limit, Color c)
            {
                table.SetText(row, txt, Stationary.ToString(), Maximum.ToString());
                if (limit != null)
                {
                    if (Stationary > limit.Stationary)
                        table.Table.Rows[row].Cells[1].ForeColor = c;
                    if (Maximum > limit.Maximum)
                        table.Table.Rows[row].Cells[2].ForeColor = c;
                }
            }
        }
    }
}
