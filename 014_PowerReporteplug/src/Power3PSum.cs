/*
 * Accumulates Power3PCalc results across rows: each field is a Sum matched to the Power3PCalc
 * output of the same name, and Add feeds all eighteen values of one calculation into them at once.
 * Each accumulator is built with float.MaxValue and float.MinValue as its arguments.
 */
using DevExpress.XtraReports.UI;
using ENVIS.Model;
using ENVIS.Model.Formatters;
using ENVIS.Model.Structures;
using KMB;
using KMB.GUILib.TT.Reports;
using KMB.GUILib.TT.UserControl;
using KMB.Structures;
using KMB.Types;

namespace PowerReport.eplug
{
	public class Power3PSum
	{
		public Sum P, P1Plus, PH;
		public Sum Se, Se1, S1Plus, S1U, SeN, SeH, N, Q1Plus, DeI, DeV, DeH, PF, PFPlus, SeNSe1, S1US1Plus;

		public Power3PSum()
		{
			Se = new Sum(float.MaxValue, float.MinValue);
			Se1 = new Sum(float.MaxValue, float.MinValue);
			SeN = new Sum(float.MaxValue, float.MinValue);
			SeH = new Sum(float.MaxValue, float.MinValue);
			S1U = new Sum(float.MaxValue, float.MinValue);
			S1Plus = new Sum(float.MaxValue, float.MinValue);
			P = new Sum(float.MaxValue, float.MinValue);
			P1Plus = new Sum(float.MaxValue, float.MinValue);
			PH = new Sum(float.MaxValue, float.MinValue);
			N = new Sum(float.MaxValue, float.MinValue);
			Q1Plus = new Sum(float.MaxValue, float.MinValue);
			DeI = new Sum(float.MaxValue, float.MinValue);
			DeV = new Sum(float.MaxValue, float.MinValue);
			DeH = new Sum(float.MaxValue, float.MinValue);
			PF = new Sum(float.MaxValue, float.MinValue);
			PFPlus = new Sum(float.MaxValue, float.MinValue);
			SeNSe1 = new Sum(float.MaxValue, float.MinValue);
			S1US1Plus = new Sum(float.MaxValue, float.MinValue);
		}
		/// <summary>
		/// Copies the current outputs, so call it only after Power3PCalc.Calculate returned true;
		/// otherwise the previous row's values are added again.
		/// </summary>
		public void Add(Power3PCalc vals)
		{
			P.Add(vals.P);
			P1Plus.Add(vals.P1Plus);
			PH.Add(vals.PH);
			Q1Plus.Add(vals.Q1Plus);
			Se.Add(vals.Se);
			Se1.Add(vals.Se1);
			SeN.Add(vals.SeN);
			S1Plus.Add(vals.S1Plus);
			S1U.Add(vals.S1U);
			DeI.Add(vals.DeI);
			DeV.Add(vals.DeV);
			SeH.Add(vals.SeH);
			DeH.Add(vals.DeH);
			N.Add(vals.N);
			PFPlus.Add(vals.PFPlus);
			PF.Add(vals.PF);
			SeNSe1.Add(vals.SeNSe1);
			S1US1Plus.Add(vals.S1US1Plus);
		}
	}
}
