// Stand-in for the host's texts of a uni device's General configuration section: the device's own demand (power averaging) settings.
using System;

namespace QUADETOR.GUILib
{
	public static partial class C_UNI_General
	{
		static readonly string[] demandTypes = { "floating window", "fixed window", "thermal" };

		/// <summary>
		/// The device's demand averaging: the type (AV_typeP: 0 floating window, 1 fixed window, 2 thermal) and the
		/// interval (AV_IntervalP, minutes), with the times they last changed (MinValue: not changed in the range).
		/// </summary>
		public static string GetDemandTxt(byte avType, int avInterval, DateTime typeChangedAt, DateTime intervalChangedAt)
		{
			string text = "Device demand: " + (avType < demandTypes.Length ? demandTypes[avType] : "type " + avType) + ", " + avInterval + " min";
			if (typeChangedAt != DateTime.MinValue) text += "; type changed " + typeChangedAt.ToString("g");
			if (intervalChangedAt != DateTime.MinValue) text += "; interval changed " + intervalChangedAt.ToString("g");
			return text;
		}
	}
}
