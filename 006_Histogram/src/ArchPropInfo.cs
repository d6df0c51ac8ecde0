/*
 * Pairs an archive description with parallel lists of property descriptors and their histogram
 * settings, and applies configuration-derived limits to each pair by index.
 */
using System;
using System.Collections.Generic;
using KMB.Types;
using KMB.Structures;
using ENVIS.Model;

namespace Histogram
{
	public class ArchPropInfo
	{
		#region Fields

		public ENVIS.Model.ArchDescriptionDB arch;
		public List<PropertyDescEx> Props = new List<PropertyDescEx>();
		public List<PropertyDInfo> PropsI = new List<PropertyDInfo>();
		public bool AnyAuto = false;

		#endregion

		#region Constructors

		public ArchPropInfo(ArchDescriptionDB arch) 
		{
			this.arch = arch;
		}

		#endregion

		#region Methods

		public void SetAnyHistogramAuto()
		{
			// Stops at the first entry whose histogram is automatic; null entries are skipped.
			for (int i = 0, j = PropsI.Count; i < j; i++)
				if (PropsI[i] != null && PropsI[i].histogram.Auto) { AnyAuto = true; return; }
			AnyAuto = false;
		}

		public void SetLimitsByConfig(object cfg)
		{
			if (cfg is UniversalConfigs)
			{
				UniversalConfigs conf = cfg as UniversalConfigs;
				int icIn = conf.GetConfIC("Install");
				int icPQ = conf.GetConfIC("PowerQuality");
				float Unom = conf.GetValue<float>(icIn, "Unom", 0);
				// A nominal of 230 maps to 400; otherwise the nominal is multiplied by √3 and
				// rounded, e.g. 100 gives 173.
				float UnomLL = Unom == 230 ? 400 : (float)Math.Round(Unom * Math.Sqrt(3));

				// Props drives the loop, so PropsI needs an entry at each index of Props.
				for (int i = 0, j = Props.Count; i < j; i++)
					PropsI[i].SetLimitsByConfig(conf, Unom, UnomLL, icIn, icPQ, Props[i]);
			}
		}
		
		#endregion
	}
}
