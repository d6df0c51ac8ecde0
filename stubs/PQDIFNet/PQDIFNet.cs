// Stand-in for the native PQDIF library and its compiled wrapper (015_PQDIFNet cannot be built): the
// members the PQDIF export calls. Records are built in memory as element trees and written by WriteNew;
// handles are numbers that stand for a record's collection or an element.
using System;
using System.Collections.Generic;
using System.IO;

namespace PQDIFNet
{
	public class CPQDIFNet
	{
		readonly List<Record> records = new List<Record>();
		readonly List<Element> handles = new List<Element>();
		readonly Dictionary<Element, ulong> handleOf = new Dictionary<Element, ulong>();
		DateTime created;

		public string FlatFileName { get; set; }

		public int CompressionAlgorithm { get; set; }

		public int CompressionStyle { get; set; }

		/// <summary>Starts a new, empty file.</summary>
		public bool New()
		{
			records.Clear();
			handles.Clear();
			handleOf.Clear();
			FlatFileName = null;
			CompressionAlgorithm = 0;
			CompressionStyle = 0;
			return true;
		}

		public bool Close()
		{
			return New();
		}

		/// <summary>Writes every record to FlatFileName; the container says how the others are compressed.</summary>
		public bool WriteNew()
		{
			if (FlatFileName == null || records.Count == 0 || records[0].Type != Tags.Container)
				return false;
			Collection c = records[0].Body;
			c.Set(Tags.LastSaved, DateTime.Now);
			c.Set(Tags.TimesSaved, 1u);
			c.Set(Tags.CompressionStyleID, (uint)CompressionStyle);
			c.Set(Tags.CompressionAlgorithmID, (uint)CompressionAlgorithm);
			try {
				// IEEE 1159.3 also defines total-file compression (style 1) and PKZIP (algorithm
				// 2). This stub compresses only for record-level zlib. For every other setting it
				// writes the bodies uncompressed, though the container still records the style and
				// algorithm that were set.
				FlatFile.Write(FlatFileName, records, CompressionStyle == 2 && CompressionAlgorithm == 1);
				return true;
			} catch (IOException) {
				return false;
			} catch (UnauthorizedAccessException) {
				return false;
			}
		}

		/// <summary>The container record, first in the file; returns its index, 0.</summary>
		public int RecordCreateContainer3(string fileName, double creation, int major, int minor, int compatibleMajor, int compatibleMinor)
		{
			created = DateTime.FromOADate(creation);
			Record r = new Record { Type = Tags.Container };
			r.Body.Add(Tags.VersionInfo, new uint[] { (uint)major, (uint)minor, (uint)compatibleMajor, (uint)compatibleMinor });
			r.Body.Add(Tags.FileName, fileName ?? "");
			r.Body.Add(Tags.Creation, created);
			return Insert(0, r);
		}

		public bool ContainerSetInfo(string language, string title, string subject, string author, string keywords, string comments,
			string lastSavedBy, string application, string security, string owner, string copyright, string trademarks, string notes)
		{
			if (records.Count == 0 || records[0].Type != Tags.Container)
				return false;
			Guid[] tags = { Tags.Language, Tags.Title, Tags.Subject, Tags.Author, Tags.Keywords, Tags.Comments, Tags.LastSavedBy,
				Tags.Application, Tags.Security, Tags.Owner, Tags.Copyright, Tags.Trademarks, Tags.Notes };
			string[] texts = { language, title, subject, author, keywords, comments, lastSavedBy, application, security, owner, copyright, trademarks, notes };
			for (int i = 0; i < tags.Length; i++)
				if (texts[i] != null)
					records[0].Body.Set(tags[i], texts[i]);
			return true;
		}

		public int RecordCreateDataSource2(int index, Guid dataSourceType, Guid vendor, Guid equipment, string serialNumber, string version,
			string name, string owner, string location, string timeZone)
		{
			Record r = new Record { Type = Tags.RecDataSource };
			r.Body.Add(Tags.DataSourceTypeID, dataSourceType);
			r.Body.Add(Tags.VendorID, vendor);
			r.Body.Add(Tags.EquipmentID, equipment);
			r.Body.Add(Tags.SerialNumberDS, serialNumber ?? "");
			r.Body.Add(Tags.VersionDS, version ?? "");
			r.Body.Add(Tags.NameDS, name ?? "");
			r.Body.Add(Tags.OwnerDS, owner ?? "");
			r.Body.Add(Tags.LocationDS, location ?? "");
			r.Body.Add(Tags.TimeZoneDS, timeZone ?? "");
			r.Body.Add(Tags.Effective, created);
			r.Body.AddCollection(Tags.ChannelDefns);
			return Insert(index, r);
		}

		public bool RecordRequestDataSource2(int index, ref ulong dataSource)
		{
			return Request(index, Tags.RecDataSource, ref dataSource);
		}

		/// <summary>A monitor-settings record effective from the container's creation, without calibration or transducers.</summary>
		public int RecordCreateSettings2(int index)
		{
			Record r = new Record { Type = Tags.RecMonitorSettings };
			r.Body.Add(Tags.Effective, created);
			r.Body.Add(Tags.UseCalibration, false);
			r.Body.Add(Tags.UseTransducer, false);
			r.Body.AddCollection(Tags.ChannelSettingsArray);
			return Insert(index, r);
		}

		public bool RecordRequestSettings2(int index, ref ulong settings)
		{
			return Request(index, Tags.RecMonitorSettings, ref settings);
		}

		public bool SettingsSetNominalFrequency(ulong settings, double frequency)
		{
			Collection c = ElementOf(settings) as Collection;
			if (c == null) return false;
			c.Set(Tags.NominalFrequency, frequency);
			return true;
		}

		/// <summary>Adds a channel definition to the data source; returns its index there.</summary>
		public int DataSourceAddChannelDefn3(ulong dataSource, string name, int phase, int quantityMeasured, Guid quantityType)
		{
			Collection defns = Entry(dataSource, Tags.ChannelDefns);
			if (defns == null) return -1;
			Collection ch = defns.AddCollection(Tags.OneChannelDefn);
			ch.Add(Tags.ChannelName, name ?? "");
			ch.Add(Tags.PhaseID, (uint)phase);
			ch.Add(Tags.QuantityTypeID, quantityType);
			ch.Add(Tags.QuantityMeasuredID, (uint)quantityMeasured);
			ch.AddCollection(Tags.SeriesDefns);
			return defns.Entries.Count - 1;
		}

		/// <summary>Adds a series definition to the channel definition; returns its index in the channel.</summary>
		public int DataSourceAddSeriesDefn2(ulong dataSource, int channel, int unit, Guid valueType, Guid quantityCharacteristic, int storageMethod)
		{
			Collection series = Entry(Item(Entry(dataSource, Tags.ChannelDefns), channel), Tags.SeriesDefns);
			if (series == null) return -1;
			Collection s = series.AddCollection(Tags.OneSeriesDefn);
			s.Add(Tags.ValueTypeID, valueType);
			s.Add(Tags.QuantityUnitsID, (uint)unit);
			s.Add(Tags.QuantityCharacteristicID, quantityCharacteristic);
			s.Add(Tags.StorageMethodID, (uint)storageMethod);
			return series.Entries.Count - 1;
		}

		public int RecordCreateObservation2(int index, string name, double timeCreate, double timeStart, int triggerMethod,
			double timeTriggered, uint[] channelTrigger)
		{
			Record r = new Record { Type = Tags.RecObservation };
			r.Body.Add(Tags.ObservationName, name ?? "");
			r.Body.Add(Tags.TimeCreate, DateTime.FromOADate(timeCreate));
			r.Body.Add(Tags.TimeStart, DateTime.FromOADate(timeStart));
			r.Body.Add(Tags.TriggerMethodID, (uint)triggerMethod);
			r.Body.Add(Tags.TimeTriggered, DateTime.FromOADate(timeTriggered));
			r.Body.Add(Tags.ChannelTriggerIdx, channelTrigger ?? new uint[0]);
			r.Body.AddCollection(Tags.ChannelInstances);
			return Insert(index, r);
		}

		public bool RecordRequestObservation2(int index, ref ulong observation)
		{
			return Request(index, Tags.RecObservation, ref observation);
		}

		/// <summary>Adds an instance of the channel definition to the observation; returns its index there.</summary>
		public int ObservationAddChannel2(ulong observation, int channelDefn)
		{
			Collection instances = Entry(observation, Tags.ChannelInstances);
			if (instances == null) return -1;
			Collection ch = instances.AddCollection(Tags.OneChannelInst);
			ch.Add(Tags.ChannelDefnIdx, (uint)channelDefn);
			ch.AddCollection(Tags.SeriesInstances);
			return instances.Entries.Count - 1;
		}

		/// <summary>A series of the channel instance holding the values in their own physical type; returns its index.</summary>
		public int ObservationAddSeriesData(ulong observation, int channel, Array values)
		{
			Collection series = SeriesOf(observation, channel);
			if (series == null || values == null) return -1;
			series.AddCollection(Tags.OneSeriesInstance).Add(Tags.SeriesValues, values);
			return series.Entries.Count - 1;
		}

		/// <summary>As ObservationAddSeriesData, the values stored as REAL8.</summary>
		public int ObservationAddSeriesDouble(ulong observation, int channel, Array values)
		{
			if (values == null) return -1;
			double[] d = new double[values.Length];
			for (int i = 0; i < d.Length; i++) d[i] = Convert.ToDouble(values.GetValue(i));
			return ObservationAddSeriesData(observation, channel, d);
		}

		/// <summary>A series that shares the values of a series of another channel instance; returns its index.</summary>
		public int ObservationAddSeriesShared(ulong observation, int channel, int sharedChannel, int sharedSeries)
		{
			Collection series = SeriesOf(observation, channel);
			if (series == null) return -1;
			Collection s = series.AddCollection(Tags.OneSeriesInstance);
			s.Add(Tags.SeriesShareChannelIdx, (uint)sharedChannel);
			s.Add(Tags.SeriesShareSeriesIdx, (uint)sharedSeries);
			return series.Entries.Count - 1;
		}

		public bool ObservationSetSeriesScale(ulong observation, int channel, int series, double scale, double offset)
		{
			Collection s = Item(SeriesOf(observation, channel), series);
			if (s == null) return false;
			s.Set(Tags.SeriesScale, scale);
			s.Set(Tags.SeriesOffset, offset);
			return true;
		}

		public bool ObservationSetSeriesBaseQty2(ulong observation, int channel, int series, double baseQuantity)
		{
			Collection s = Item(SeriesOf(observation, channel), series);
			if (s == null) return false;
			s.Set(Tags.SeriesBaseQuantity, baseQuantity);
			return true;
		}

		public bool RecordGetCollection(int index, ref ulong collection)
		{
			if (index < 0 || index >= records.Count) return false;
			collection = HandleOf(records[index].Body);
			return true;
		}

		public bool CollectionGetCount(ulong collection, ref int count)
		{
			Collection c = ElementOf(collection) as Collection;
			if (c == null) return false;
			count = c.Entries.Count;
			return true;
		}

		public bool CollectionGetEntry(ulong collection, int index, ref ulong element)
		{
			Collection c = ElementOf(collection) as Collection;
			if (c == null || index < 0 || index >= c.Entries.Count) return false;
			element = HandleOf(c.Entries[index]);
			return true;
		}

		/// <summary>A new element of the type (1 collection, 2 scalar, 3 vector) with the tag, in no collection yet.</summary>
		public bool ElementCreate(int elementType, Guid tag, ref ulong element)
		{
			Element e = elementType == 1 ? new Collection() : elementType == 2 ? new Scalar() : elementType == 3 ? (Element)new Vector() : null;
			if (e == null) return false;
			e.Tag = tag;
			element = HandleOf(e);
			return true;
		}

		public bool CollectionAddEntry(ulong collection, ulong element)
		{
			Collection c = ElementOf(collection) as Collection;
			Element e = ElementOf(element);
			if (c == null || e == null) return false;
			c.Entries.Add(e);
			return true;
		}

		/// <summary>Sets the scalar's value; its physical type is the value's type.</summary>
		public bool ScalarSetValue(ulong element, object value)
		{
			Scalar s = ElementOf(element) as Scalar;
			if (s == null || value == null) return false;
			s.Physical = Physical.Of(value.GetType());
			s.Value = value;
			return true;
		}

		int Insert(int index, Record r)
		{
			if (index < 0 || index > records.Count) return -1;
			records.Insert(index, r);
			return index;
		}

		bool Request(int index, Guid type, ref ulong handle)
		{
			if (index < 0 || index >= records.Count || records[index].Type != type) return false;
			handle = HandleOf(records[index].Body);
			return true;
		}

		ulong HandleOf(Element e)
		{
			ulong h;
			if (!handleOf.TryGetValue(e, out h)) {
				handles.Add(e);
				h = (ulong)handles.Count;
				handleOf[e] = h;
			}
			return h;
		}

		Element ElementOf(ulong handle)
		{
			return handle >= 1 && handle <= (ulong)handles.Count ? handles[(int)handle - 1] : null;
		}

		Collection Entry(ulong collection, Guid tag)
		{
			return Entry(ElementOf(collection) as Collection, tag);
		}

		static Collection Entry(Collection c, Guid tag)
		{
			return c == null ? null : c.Get(tag) as Collection;
		}

		static Collection Item(Collection c, int index)
		{
			return c == null || index < 0 || index >= c.Entries.Count ? null : c.Entries[index] as Collection;
		}

		Collection SeriesOf(ulong observation, int channel)
		{
			return Entry(Item(Entry(observation, Tags.ChannelInstances), channel), Tags.SeriesInstances);
		}
	}
}
