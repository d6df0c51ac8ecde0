using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Plugins.Tests
{
	public class NeQualExportTests
	{
		const string Reg = @"Export\NeQual\", Kept = @"PluginHost\NeQualExport\Setting=";

		static XElement Export(string data, out string printed, params string[] options)
		{
			string file = Path.Combine(Run.TempDir(), "x.xml");
			printed = Run.Host("NeQualExport.eplug.dll", data, options.Concat(new[] { "--out", file }).ToArray());
			return XElement.Load(file);
		}

		static string[] Cells(XElement e) { return e.Elements().Select(c => c.Name + "=" + c.Value).ToArray(); }

		static string Ident(XElement xml, string name) { return xml.Element("identifikationsdaten").Element(name).Value; }

		[Fact]
		public void ExportWritesIntervalsAndEventsOfTheRecord()
		{
			string printed;
			XElement xml = Export("nequal.txt", out printed);
			Assert.Equal("230", Ident(xml, "nennspannung"));
			Assert.Equal("NS1", Ident(xml, "spannungscode"));
			Assert.Equal("600", Ident(xml, "messperiode"));
			Assert.Equal("KMB SMY 133 U 400V 5A v1", Ident(xml, "messgeraet"));
			Assert.Equal("12345", Ident(xml, "serienummer"));
			XElement[] intervals = xml.Element("messdaten").Elements("messintervall").ToArray();
			Assert.Equal(2, intervals.Length);
			// 4.6, 2.3 and 6.9 V of h3 are 2, 1 and 3 % of 230 V.
			Assert.Equal(new[] { "l1=2", "l2=1", "l3=3" }, Cells(intervals[0].Elements("hmu").First(h => (string)h.Attribute("ord") == "3")));
			Assert.Equal(new[] { "l1=230.5", "l2=231", "l3=229.5" }, Cells(intervals[0].Element("urms")));
			XElement[] events = xml.Descendants("evt").ToArray();
			Assert.Equal(7, events.Length);
			Assert.Equal("200.25", (string)events[2].Attribute("dur"));
			// The range joins the intervals (10:10..10:20) and the events (10:00:05..10:35:03.25).
			Assert.Contains("exported range: " + new DateTime(2020, 6, 30, 10, 0, 5).ToUniversalTime() + " - " + new DateTime(2020, 6, 30, 10, 35, 3, 250).ToUniversalTime(), printed);
		}

		[Fact]
		public void EventsAreSplitByPhaseAndTypedByLetter()
		{
			string printed;
			XElement xml = Export("nequal.txt", out printed);
			// Phases 0..3 are l1..l4, 4 is l123, 0x85 gives l1 and l3; types 1, 2, 3, 5 and 7 are h, l, i, i and none.
			Assert.Equal(new[] { "0 h l1", "1 l l2", "2 i l3", "3 i l4", "4  l123", "5 l l1", "6 l l3" },
				xml.Descendants("evt").Select(e => e.Attribute("no").Value + " " + e.Attribute("typ").Value + " " + e.Attribute("line").Value));
			Assert.Equal("150", xml.Descendants("evt").Last().Attribute("val").Value);
		}

		[Fact]
		public void WhatTheDataLacksIsLeftOut()
		{
			string printed;
			XElement interval = Export("nequal.txt", out printed).Element("messdaten").Element("messintervall");
			// h5 exists for U1 only, the current only for I1 and the neutral; no THD, Pst or current harmonics.
			Assert.Equal(new[] { "l1=4" }, Cells(interval.Elements("hmu").Single(h => (string)h.Attribute("ord") == "5")));
			Assert.Equal(new[] { "l1=10.5", "n=1.25" }, Cells(interval.Element("irms")));
			Assert.Equal(new[] { "urms", "irms", "symu", "hmu", "hmu", "ihmu" }, interval.Elements().Select(e => e.Name.LocalName));
			// Without interval rows the identification is written once, before the events, with no period.
			XElement xml = Export("nequal-events.txt", out printed);
			Assert.Null(xml.Element("messdaten"));
			Assert.Single(xml.Elements("identifikationsdaten"));
			Assert.Equal("0", Ident(xml, "messperiode"));
			Assert.Equal(2, xml.Descendants("evt").Count());
		}

		[Fact]
		public void DurationsAndTimesAreUtcInAnyTimeZone()
		{
			string file = Path.Combine(Run.TempDir(), "x.xml");
			ProcessStartInfo psi = new ProcessStartInfo("mono", string.Join(" ", new[] { "PluginHost.exe", "NeQualExport.eplug.dll", Run.Data("nequal.txt"), "--out", file }.Select(a => "\"" + a + "\"")))
				{ WorkingDirectory = Run.Dir, UseShellExecute = false, RedirectStandardOutput = true };
			psi.EnvironmentVariables["TZ"] = "Europe/Prague";
			using (Process p = Process.Start(psi)) {
				p.StandardOutput.ReadToEnd();
				p.WaitForExit();
			}
			XElement xml = XElement.Load(file);
			// 10:10 and 10:00:02.5 in Prague's summer time are 08:10 and 08:00:02.5 UTC; the duration stays 2.5 s.
			Assert.Equal("2020-06-30T08:10:00Z", xml.Element("messdaten").Element("messintervall").Attribute("timestamp").Value);
			XElement first = xml.Descendants("evt").First();
			Assert.Equal("2020-06-30T08:00:02.500Z", first.Attribute("start").Value);
			Assert.Equal("2.5", first.Attribute("dur").Value);
		}

		[Fact]
		public void PanelSettingsGoBeforeTheRegistry()
		{
			string reg = string.Join(";", Kept, Reg + "PlantIdentifier=XY123", Reg + "PlantName=Werk Nord & Co", Reg + "No=12", Reg + "MeasurementRegion=2", Reg + "Reason=9", Reg + "ShortCircuit=12.5");
			string printed;
			// With nothing kept from the panel the registry's values are read and corrected: a wrong identifier and an unknown reason fall back.
			XElement xml = Export("nequal.txt", out printed, "--reg", reg);
			Assert.Equal(new[] { "CH000000000", "Werk Nord & Co", "12", "3", "1", "12.5" }, new[] { "werksidentifikator", "werksbezeichnung", "nr", "messgebiet", "anlass", "kurzschlussleistung" }.Select(n => Ident(xml, n)));
			// The panel, with nothing kept, gives its own fields, the combo boxes the items set before their lists were filled.
			xml = Export("nequal.txt", out printed, "--reg", reg, "--settings", "--png", Path.Combine(Run.TempDir(), "panel.png"));
			Assert.Equal(new[] { "CH000000000", "", "1", "1", "0" }, new[] { "werksidentifikator", "werksbezeichnung", "messgebiet", "anlass", "kurzschlussleistung" }.Select(n => Ident(xml, n)));
		}

		[Fact]
		public void PanelShowsTheKeptSettingAndTheNextExportUsesIt()
		{
			string[] names = { "werksidentifikator", "werksbezeichnung", "nr", "postleitzahl", "messgebiet", "dea", "anlass", "kurzschlussleistung" };
			string[] kept = { "CH987654321", "Werk Sued", "7a", "8000", "2", "True", "4", "20.5" };
			string printed;
			// The panel starts from the setting kept in the registry and gives it to the export.
			XElement xml = Export("nequal.txt", out printed, "--settings", "--png", Path.Combine(Run.TempDir(), "panel.png"), "--reg", Reg + "PlantName=Werk Nord;" + Kept +
				"<IdentifyNeQual><PlantIdentifier>CH987654321</PlantIdentifier><PlantName>Werk Sued</PlantName><No>7a</No><PostalCode>8000</PostalCode>" +
				"<MeasurementRegion>1</MeasurementRegion><DEAavailable>true</DEAavailable><ShortCircuitPower>20.5</ShortCircuitPower><Reason>3</Reason></IdentifyNeQual>");
			Assert.Equal(kept, names.Select(n => Ident(xml, n)));
			// What the panel gave is kept: an export without it writes the same, not the registry's plant fields.
			xml = Export("nequal.txt", out printed);
			Assert.Equal(kept, names.Select(n => Ident(xml, n)));
		}
	}
}
