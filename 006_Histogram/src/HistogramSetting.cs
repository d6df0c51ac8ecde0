using KMB.Types;

namespace Histogram
{
	/// <summary>
	/// Informace o uložení Histogramu.
	/// </summary>
	public class HistogramSetting
	{
		/// <summary>
		/// Je-li true, je graf zazoomován
		/// </summary>
		public bool ZoomLimits;
		/// <summary>
		/// Typ grafu
		/// </summary>
		public byte Type;
		/// <summary>
		/// Počet sloupců grafu
		/// </summary>
		public int BarsCount;
		/// <summary>
		/// Časové meze grafu
		/// </summary>
		public DateRange Range;
		/// <summary>
		/// Automatické přečíslování skupin
		/// </summary>
		public bool AutoGroup;
		/// <summary>
		/// Typ histogramu. Aktivace skupin.
		/// </summary>
		public int barType;

		/// <summary>
		/// Konstruktor objektu.
		/// </summary>
		/// <param name="Range">Časové meze grafu</param>
		/// <param name="BarsCount">Počet sloupců grafu</param>
		/// <param name="Type">Typ grafu</param>
		/// <param name="ZoomLimits">Je-li true, je graf zazoomován</param>
		/// <param name="AutoGroup">Automatické přečíslování skupin</param>
		/// <param name="barType">Typ histogramu. Aktivace skupin.</param>
		public HistogramSetting(DateRange Range, int BarsCount, byte Type, bool ZoomLimits, bool AutoGroup, int barType)
		{
			this.barType = barType;
			this.ZoomLimits = ZoomLimits;
			this.Range = Range;
			this.BarsCount = BarsCount;
			this.Type = Type;
			this.AutoGroup = AutoGroup;
		}
	}
}
