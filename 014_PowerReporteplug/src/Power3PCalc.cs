/*
 * Computes power quantities for one archive row at a time: effective voltage and current, their
 * fundamental and harmonic parts, positive-sequence active and reactive power, apparent-power
 * splits, distortion powers and power factors. Calculate resolves property descriptors for the
 * row's runtime type through SetProps and caches them until a row of another type arrives. It then
 * reads the row's values into the public result fields. SetProps picks a per-phase or a
 * line-to-line mode depending on which fundamental columns the type exposes, and fails if a
 * required column is absent.
 */
using System;
using KMB.Structures;
using KMB.Types;
using KMB.ITable;
using KMB.Tables;
using ENVIS.Model;
using System.Reflection;
using ENVIS.Model.Formatters;
using ENVIS.Model.Structures;
using KMB.GUILib.TT.Reports;

namespace PowerReport.eplug
{
	public class Power3PCalc
	{
		public Type oType;
		PropertyDescEx propVa;
		PropertyDescEx propVb;
		PropertyDescEx propVc;
		PropertyDescEx propVab;
		PropertyDescEx propVbc;
		PropertyDescEx propVca;
		PropertyDescEx propVa1;
		PropertyDescEx propVb1;
		PropertyDescEx propVc1;
		PropertyDescEx propFia1;
		PropertyDescEx propFib1;
		PropertyDescEx propFic1;

		PropertyDescEx propIa;
		PropertyDescEx propIb;
		PropertyDescEx propIc;
		PropertyDescEx propIn;
		PropertyDescEx propIa1;
		PropertyDescEx propIb1;
		PropertyDescEx propIc1;
		PropertyDescEx propIn1;

		PropertyDescEx propVPlus;
		PropertyDescEx propIPlus;
		PropertyDescEx propFiVPlus;
		PropertyDescEx propFiIPlus;

		PropertyDescEx propP;
		PropertyDescEx propP1;

		/// <summary>
		/// Set by SetProps when per-phase fundamental magnitudes or angles are missing; the V*1
		/// descriptors then point at line-to-line fundamentals and Calculate uses the line-to-line
		/// formulas.
		/// </summary>
		bool ph3 = false;

		/// <summary>
		/// Result of the last SetProps; while false, Calculate returns false for every row of the
		/// cached type without retrying.
		/// </summary>
		bool isProps = false;

		float Ve, Va, Vb, Vc, Vab, Vbc, Vca, Ve1, Va1, Vb1, Vc1, Vab1, Vbc1, Vca1, VeH;
		float fia1, fib1, fic1;
		float Ia, Ib, Ic, In, Ie, Ia1, Ib1, Ic1, In1, Ie1, IeH;
		float VPlus, fiVPlus, IPlus, fiIPlus, P1;
		/// <summary>
		/// Outputs read by Power3PSum.Add; they keep the previous row's values whenever Calculate
		/// returns false.
		/// </summary>
		public float P, P1Plus, PH, PeH, Se, Se1, S1Plus, S1U, SeN, SeH, N, Q1Plus, DeI, DeV, DeH, PF, PFPlus, SeNSe1, S1US1Plus;

		public bool Calculate(KmbStructure row)
		{
			if (row is UniArchiveBase)
			{
				Type t = row.GetType();
				if (oType!=t)
				{
					isProps=SetProps(t);
					oType = t;
				}
				if (isProps)
				{
					// Multiplying by pi/180 turns the archived angles from degrees into the
					// radians Math.Cos and Math.Sin expect.
					float fromRad = (float)Math.PI / 180.0f;
					Vab=(float)propVab.GetValue(row);
					Vbc = (float)propVbc.GetValue(row);
					Vca = (float)propVca.GetValue(row);

					if (ph3)
					{
						Vab1 = (float)propVa1.GetValue(row);
						Vbc1 = (float)propVb1.GetValue(row);
						Vca1 = (float)propVc1.GetValue(row);

						// Line-to-line mode: Ve is the RMS of the three line voltages divided by
						// the square root of 3; with 400 on each line, (3*160000)/9 = 53333, so Ve
						// is about 230.9.
						Ve = SQRT0((Vab * Vab + Vbc * Vbc + Vca * Vca) / 9);
						Ve1 = SQRT0((Vab1 * Vab1 + Vbc1 * Vbc1 + Vca1 * Vca1) / 9);
					}
					else
					{
						Va = (float)propVa.GetValue(row);
						Vb = (float)propVb.GetValue(row);
						Vc = (float)propVc.GetValue(row);

						Va1 = (float)propVa1.GetValue(row);
						Vb1 = (float)propVb1.GetValue(row);
						Vc1 = (float)propVc1.GetValue(row);

						fia1 = (float)propFia1.GetValue(row) * fromRad;
						fib1 = (float)propFib1.GetValue(row) * fromRad;
						fic1 = (float)propFic1.GetValue(row) * fromRad;

						// The law of cosines gives each fundamental line voltage from two phase
						// fundamentals and their angle difference; for 230 on both phases 120
						// degrees apart the cosine is -0.5, so Vab1 = sqrt(3*52900), about 398.4.
						Vab1 = SQRT0(Va1 * Va1 + Vb1 * Vb1 - 2 * Va1 * Vb1 * (float)Math.Cos(fib1 - fia1));
						Vbc1 = SQRT0(Vb1 * Vb1 + Vc1 * Vc1 - 2 * Vb1 * Vc1 * (float)Math.Cos(fic1 - fib1));
						Vca1 = SQRT0(Vc1 * Vc1 + Va1 * Va1 - 2 * Vc1 * Va1 * (float)Math.Cos(fia1 - fic1));

						// Phase voltages weigh three times against line voltages; with 230 phases
						// and 400 lines, (476100 + 480000)/18 = 53116.7, so Ve is about 230.5.
						Ve = SQRT0((3 * (Va * Va + Vb * Vb + Vc * Vc) + Vab * Vab + Vbc * Vbc + Vca * Vca) / 18);
						Ve1 = SQRT0((3 * (Va1 * Va1 + Vb1 * Vb1 + Vc1 * Vc1) + Vab1 * Vab1 + Vbc1 * Vbc1 + Vca1 * Vca1) / 18);
					}
					// SQRT0 returns 0 if rounding makes the fundamental exceed the total.
					VeH = SQRT0(Ve * Ve - Ve1 * Ve1);

					Ia=(float)propIa.GetValue(row);
					Ib = (float)propIb.GetValue(row);
					Ic = (float)propIc.GetValue(row);
					// The neutral current is optional and counts as 0 when the type lacks that
					// column.
					In = propIn == null ? 0.0f : (float)propIn.GetValue(row);

					Ia1 = (float)propIa1.GetValue(row);
					Ib1 = (float)propIb1.GetValue(row);
					Ic1 = (float)propIc1.GetValue(row);
					In1 = propIn1 == null ? 0.0f : (float)propIn1.GetValue(row);


					// The neutral is in the sum, but the divisor stays 3; balanced 10 A phases
					// with no neutral give Ie = 10.
					Ie = SQRT0((Ia * Ia + Ib * Ib + Ic * Ic + In * In) / 3);
					Ie1 = SQRT0((Ia1 * Ia1 + Ib1 * Ib1 + Ic1 * Ic1 + In1 * In1) / 3);
					IeH = SQRT0(Ie * Ie - Ie1 * Ie1);

					P = (float)propP.GetValue(row);
					P1 = (float)propP1.GetValue(row);

					VPlus = (float)propVPlus.GetValue(row);
					fiVPlus = (float)propFiVPlus.GetValue(row) * fromRad;

					IPlus = (float)propIPlus.GetValue(row);
					fiIPlus = (float)propFiIPlus.GetValue(row) * fromRad;

					// With 230, 10 and a 30 degree difference, P1Plus is about 5976 and Q1Plus
					// 3450.
					P1Plus = 3.0f * VPlus * IPlus * (float)Math.Cos(fiVPlus - fiIPlus);
					Q1Plus = 3.0f * VPlus * IPlus * (float)Math.Sin(fiVPlus - fiIPlus);

					Se = 3 * Ve * Ie;
					S1Plus = 3 * VPlus * IPlus;
					Se1 = 3 * Ve1 * Ie1;
					SeH = 3 * VeH * IeH;
					SeN = SQRT0(Se * Se - Se1 * Se1);
					S1U = SQRT0(Se1 * Se1 - S1Plus * S1Plus);

					DeI = 3 * Ve1 * IeH;
					DeV = 3 * VeH * Ie1;

					PH = P - P1;
					PeH = PH;
					DeH = SQRT0(SeH * SeH - PeH * PeH);

					// Float division: a zero denominator yields infinity or NaN rather than an
					// exception.
					PF = P / Se;
					PFPlus = P1Plus / S1Plus;

					N = SQRT0(Se * Se - P * P);

					SeNSe1 = SeN / Se1;
					S1US1Plus = S1U / S1Plus;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tries the preferred name before the alternative via GetProp and returns false at the
		/// first missing required group, leaving descriptors assigned so far in place. The neutral
		/// current and its fundamental may be null.
		/// </summary>
		public bool SetProps(Type t)
		{
			PropertyDescEx.GetProperties(t, null);

			propVa1=GetProp(t, "Harmonics/Ufh_U_1fh_C", "Fund. Harmonic_U_1fh_C");
			propVb1 = GetProp(t, "Harmonics/Ufh_U_2fh_C", "Fund. Harmonic_U_2fh_C");
			propVc1 = GetProp(t, "Harmonics/Ufh_U_3fh_C", "Fund. Harmonic_U_3fh_C");

			propFia1=GetProp(t, "Harmonics/Ufh_φU_1fh_C", "Fund. Harmonic_φU_1fh_C");
			propFib1 = GetProp(t, "Harmonics/Ufh_φU_2fh_C", "Fund. Harmonic_φU_2fh_C");
			propFic1 = GetProp(t, "Harmonics/Ufh_φU_3fh_C", "Fund. Harmonic_φU_3fh_C");

			// If any per-phase fundamental is absent, the same three fields are reused for
			// line-to-line fundamentals.
			if (propVa1 == null || propVb1 == null || propVc1 == null || propFia1 == null || propFib1 == null || propFic1 == null)
			{
				ph3 = true;
				propVa1 = GetProp(t, "Harmonics/Ufh_U_12fh_C", "Fund. Harmonic_U_12fh_C");
				propVb1 = GetProp(t, "Harmonics/Ufh_U_23fh_C", "Fund. Harmonic_U_23fh_C");
				propVc1 = GetProp(t, "Harmonics/Ufh_U_31fh_C", "Fund. Harmonic_U_31fh_C");
				if (propVa1 == null || propVb1 == null || propVc1 == null)
					return false;
			}
			else
				ph3 = false;

			propVPlus = GetProp(t, "Symmetrical Components_Positive_U1_C");
			propFiVPlus=GetProp(t, "Symmetrical Components_Positive_φU1_C");
			propIPlus = GetProp(t, "Symmetrical Components_Positive_I1_C");
			propFiIPlus = GetProp(t, "Symmetrical Components_Positive_φI1_C");
			if (propVPlus == null || propFiVPlus==null || propIPlus==null || propFiIPlus==null)
				return false;

			propVa = GetProp(t, "U_avg_U1_C");
			propVb = GetProp(t, "U_avg_U2_C");
			propVc = GetProp(t,"U_avg_U3_C");
			// Phase averages are needed only in per-phase mode; the line-to-line branch never
			// reads them.
			if (!ph3)
			{
				if (propVa == null || propVb == null || propVc == null)
					return false;
			}
			propVab=GetProp(t, "U_avg_U12_C");
			propVbc=GetProp(t, "U_avg_U23_C");
			propVca=GetProp(t, "U_avg_U31_C");
			if (propVab == null || propVbc == null || propVca == null )
				return false;

			propIa=GetProp(t, "I_avg_I1_C");
			propIb=GetProp(t,"I_avg_I2_C");
			propIc=GetProp(t, "I_avg_I3_C");
			propIn = GetProp(t, "I_avg_I4_C");
			if (propIa == null||propIb==null||propIc==null)
				return false;

			propIa1 = GetProp(t, "Harmonics/Ifh_I_1fh_C", "Fund. Harmonic_I_1fh_C");
			propIb1 = GetProp(t, "Harmonics/Ifh_I_2fh_C", "Fund. Harmonic_I_2fh_C");
			propIc1 = GetProp(t, "Harmonics/Ifh_I_3fh_C", "Fund. Harmonic_I_3fh_C");
			propIn1 = GetProp(t, "Harmonics/Ifh_I_4fh_C", "Fund. Harmonic_I_4fh_C");
			if (propIa1 == null || propIb1 == null || propIc1 == null )
				return false;

			propP=GetProp(t, "P_avg_3P_C");
			propP1=GetProp(t, "Harmonics/Pfh_avg_3Pfh_C", "Pfh_avg_3Pfh_C");
			if (propP == null || propP1 == null)
				return false;
			return true;
		}
		/// <summary>
		/// Falls back to n2 when n1 is not found; null when neither exists.
		/// </summary>
		public static PropertyDescEx GetProp(Type t, string n1, string n2)
		{
			PropertyDescEx prop = PropertyDescEx.GetByName2(n1, t);
			if (prop == null)
			{
				prop = PropertyDescEx.GetByName2(n2, t);
			}
			return prop;
		}
		public static PropertyDescEx GetProp(Type t, string n1)
		{
			return PropertyDescEx.GetByName2(n1, t);
		}
		/// <summary>
		/// Negative input gives 0 instead of NaN; a NaN input still reaches Math.Sqrt.
		/// </summary>
		public float SQRT0(float val)
		{
			if (val < 0)
				return 0.0f;
			return (float)Math.Sqrt(val);
		}
	}

}
