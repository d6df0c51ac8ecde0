/*
 * Builds one PQDIF file step by step through a CPQDIFNet object. The constructor names the flat
 * file. CreateContainer, CreateDataSource and CreateSetting then add the first three records,
 * AddChannelsToDataSource defines channels and series on the data source, and each AddObservation
 * call adds one observation record with its series data. The shared field index gives the position
 * of the next record and each record-creating call advances it, so these calls must run in that
 * order before Write. The handles DataSourcePtr and SetingPtr are filled by the library and reused
 * by later calls, including settings updates made by the export code.
 */
using System;
using System.Collections.Generic;
using PQDIFNet;
using System.Windows.Forms;

namespace PQDif
{
    public partial class PQDif
    {
        /// <summary>
        /// Library object that holds the document being built; the export code also calls it
        /// directly to set the nominal frequency and to Close the file after Write.
        /// </summary>
        internal CPQDIFNet pqdComm;
        /// <summary>
        /// Position passed to the next Record* creation call. CreateContainer sets it from the
        /// library's result plus one, and each later record creation post-increments it, so
        /// AddChannelGroupID reaches the newest record as index - 1.
        /// </summary>
        int index;
        /// <summary>
        /// Handle of the data-source record, filled by RecordRequestDataSource2; every channel and
        /// series definition call needs it, so CreateDataSource must succeed first.
        /// </summary>
        public ulong DataSourcePtr;
        /// <summary>
        /// Handle of the settings record, filled by CreateSetting; the export code passes it to
        /// SettingsSetNominalFrequency.
        /// </summary>
        public ulong SetingPtr;
        /// <summary>
        /// Creates a new empty library document and stores the target path; nothing reaches the
        /// disk until Write.
        /// </summary>
        public PQDif(string FileName)
        {
            pqdComm = new CPQDIFNet();
            pqdComm.New();
            pqdComm.FlatFileName = FileName;
        }

        /// <summary>
        /// Starts the file with a container record stamped with the current time, fills its
        /// descriptive text from info and selects zlib compression at record level. Returns false
        /// when the computed index is -1; otherwise returns the result of setting the container
        /// info.
        /// </summary>
        public bool CreateContainer(RecordInfo info)
        {
            // GetTime turns the timestamp into the day count passed to the library; the value
            // stored in index is where CreateDataSource puts the next record.
            index = pqdComm.RecordCreateContainer3(pqdComm.FlatFileName, GetTime(DateTime.Now), 1, 5, 1, 5) + 1;
            if (index == -1)
            {
                return false;
            }
            bool ret = pqdComm.ContainerSetInfo(info.Language, info.Title, info.Subject, info.Author, info.Keywords, info.Comments,
                info.LastSavedBy, info.AppName, info.Security, info.Owner, info.CopyRights, info.TradeMark, info.Notes);
            // The enum values are cast to the byte properties the library exposes; the style
            // chosen is RECORDLEVEL, not TOTALFILE.
            pqdComm.CompressionAlgorithm = (byte)CompressAlgorithm.ZLIB;
            pqdComm.CompressionStyle = (byte)CompressStyle.RECORDLEVEL;
            return ret;
        }

        /// <summary>
        /// Creates the data-source record at the current index and stores its handle in
        /// DataSourcePtr. The identifier fields of info are four-int arrays that ToGuid turns into
        /// GUIDs; a null EquipmentId becomes Guid.Empty.
        /// </summary>
        public bool CreateDataSource(DataSourceInfo info)
        {
            int DataSource;
            if (index == -1)
            {
                return false;
            }
            // The post-increment leaves index on the slot that CreateSetting uses next.
            DataSource = pqdComm.RecordCreateDataSource2(index++, ToGuid(info.DataSourceId), ToGuid(info.VendorID),
                ToGuid(info.EquipmentId), info.SerialNumberDS, info.VersionDS, info.Name, info.OwnerDS, info.LocationDS, info.TimeZoneDs);
            return pqdComm.RecordRequestDataSource2(DataSource, ref DataSourcePtr);
        }

        /// <summary>
        /// Creates the settings record at the next index and stores its handle in SetingPtr for
        /// later nominal-frequency updates.
        /// </summary>
        public bool CreateSetting()
        {
            int Settingptr;
            if (index == -1)
            {
                return false;
            }
            Settingptr = pqdComm.RecordCreateSettings2(index++);
            return pqdComm.RecordRequestSettings2(Settingptr, ref SetingPtr);
        }
        /// <summary>
        /// Defines on the data source every channel whose ChIndex is still below zero, stores the
        /// returned definition index on it, then defines one series for each entry of its Series
        /// list. Channels that already carry an index are skipped, so the same list can be passed
        /// more than once. Returns false at the first negative index from the library; channels
        /// handled before that point stay defined.
        /// </summary>
        public bool AddChannelsToDataSource(List<Channel> channels)
        {
            int chIndex;
            int serIndex;
            foreach (Channel c in channels)
            {
                if (c.ChIndex < 0)
                {
                    // Phase and quantity enums go to the library as their int values; QuantityType
                    // is passed through ToGuid, so anything other than an int[] becomes
                    // Guid.Empty.
                    chIndex = pqdComm.DataSourceAddChannelDefn3(DataSourcePtr, c.Name, (int)c.Phase, (int)c.QuantityMeasured, ToGuid(c.QuantityType));
                    if (chIndex < 0)
                    {
                        return false;
                    }
                    c.ChIndex = chIndex;
                    // For grouped channels, every channel in the list with the same name is given
                    // this same index. Later entries with that name then fail the ChIndex test and
                    // are skipped, so only this channel's Series are defined for the shared index.
                    if (c.GroupID >= 0)
                    {
                        foreach (Channel c1 in channels)
                            if (c1.Name == c.Name)
                                c1.ChIndex = chIndex;
                    }
                    foreach (Series s in c.Series)
                    {
                        // Only a negative series index is acted on; AddObservation later adds data
                        // in the same Series order.
                        serIndex = pqdComm.DataSourceAddSeriesDefn2(DataSourcePtr, chIndex, (int)s.Unit, ToGuid(s.ValueType), ToGuid(s.QuantityCharacteristic), (int)s.SeriesMethod);
                        if (serIndex < 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Attaches a ChannelGroupID scalar to the newest record. It starts from the record's
        /// collection and descends to the last entry at each of two further levels. It is called
        /// straight after ObservationAddChannel2, so that last entry is expected to belong to the
        /// channel just added. A failed call or a zero handle or count at any step ends it
        /// silently, and a GroupID of zero or below writes nothing.
        /// </summary>
        private void AddChannelGroupID(int GroupID)
        {
            if (GroupID <= 0) return;
            ulong Collection = 0, Element = 0;
            bool success;
            int count = 0;
            //Get the first collection
            success = pqdComm.RecordGetCollection(index - 1, ref Collection);
            // index - 1 is the record most recently created, the observation from AddObservation's
            // post-increment; a zero handle is treated like a false return.
            if (!success || Collection == 0)
                return;
            success = pqdComm.CollectionGetCount(Collection, ref count);
            if (!success || count == 0)
                return;
            //Get the second collection (last collection)
            success = pqdComm.CollectionGetEntry(Collection, count - 1, ref Collection);
            // count - 1 picks the last entry, and Collection is overwritten with that child so the
            // next lookup descends one level.
            if (!success || Collection == 0)
                return;
            success = pqdComm.CollectionGetCount(Collection, ref count);
            if (!success || count == 0)
                return;
            //Get the third collection (last collection)
            success = pqdComm.CollectionGetEntry(Collection, count - 1, ref Collection);
            if (!success || Collection == 0)
                return;
            //Create the GroupID
            success = pqdComm.ElementCreate((int)ElementType.SCALAR, ToGuid(TagScalar.ChannelGroupID), ref Element);
            if (!success || Element == 0)
                return;
            //Add GroupID to the last collection
            success = pqdComm.CollectionAddEntry(Collection, Element);
            if (!success)
                return;
            //Set the value to GroupID
            success = pqdComm.ScalarSetValue(Element, GroupID);
        }

        /// <summary>
        /// Creates one observation record at the next index. For each defined channel (ChIndex
        /// &gt;= 0) with at least one non-empty, non-SECONDS series, it adds the channel and its
        /// series data. Returns false if the observation handle cannot be obtained or a value
        /// series gets a negative index. With RemoveData the value arrays are set to null after
        /// writing, so the same Channel objects can be refilled for the next observation.
        /// </summary>
        public bool AddObservation(ObservationInfo observInfo, List<Channel> channels, Array TimeSeries, bool RemoveData)
        {
            // The channel trigger goes out as a one-element uint array made through an unbox to
            // int, so ChannelTrigger must hold an int or an int-based enum.
            int obIndex = pqdComm.RecordCreateObservation2(index++, observInfo.Name, GetTime(observInfo.createTime),
                GetTime(observInfo.startTime), (int)observInfo.trigger, GetTime(observInfo.triggerTime), new uint[] { (uint)(int)observInfo.ChannelTrigger });
            ulong Observation = 0;
            bool succeded = pqdComm.RecordRequestObservation2(obIndex, ref Observation);
            if (!succeded)
                return false;
            object value;
            //get time values
            //ignore null and empty valued series in esport files
            int cCount = channels.Count;
            // firstChannel and lastShareId record where the first time series of this observation
            // was stored, so later channels can refer to it instead of storing the array again.
            bool hasData = false;
            int firstChannel = -1;
            int lastShareId = -1;
            for (int c = 0; c < cCount; c++)
            {
                Channel ch = channels[c];
                // Channels without a definition index have nothing to refer to in the data source
                // and are left out.
                if (ch.ChIndex >= 0)
                {
                    int sCount = ch.Series.Count;
                    hasData = false;
                    // A channel is written only if some series other than SECONDS holds values; a
                    // time series alone does not qualify it.
                    for (int s = 0; s < sCount; s++)
                    {
                        float[] floats = ch.Series[s].data;
                        if (ch.Series[s].Unit != QuantityUnits.SECONDS && floats != null && floats.Length > 0)
                        {
                            hasData = true;
                            break;
                        }
                    }
                    if (hasData)
                    {
                        // pq_scChannel is the channel's position inside this observation and is
                        // used by every series call below.
                        int pq_scChannel = pqdComm.ObservationAddChannel2(Observation, ch.ChIndex);
                        // Must run right after ObservationAddChannel2, because AddChannelGroupID
                        // finds the channel as the last collection added.
                        AddChannelGroupID(ch.GroupID);
                        for (int s = 0; s < sCount; s++)
                        {
                            Series ser = ch.Series[s];
                            float[] floats = ser.data;
                            int scIndex = 0;

                            // A time series is a SECONDS series with null data. The PQ event
                            // channels pass no TimeSeries and fill their SECONDS series with
                            // values, so those series take the value branch.
                            if (ser.Unit == QuantityUnits.SECONDS && floats == null && TimeSeries != null)
                            {
                                value = TimeSeries;
                                // Example: u1 and u2 each have a null time series. u1 stores
                                // TimeSeries at index s and sets firstChannel and lastShareId. u2
                                // then only writes a shared reference to (u1's channel, s) and
                                // moves on to its next series.
                                if (firstChannel >= 0 && lastShareId >= 0)
                                {
                                    pqdComm.ObservationAddSeriesShared(Observation, pq_scChannel, firstChannel, lastShareId);
                                    continue;
                                }
                                else
                                {
                                    // double[] axes come from AddOscillogramUni and float[] axes
                                    // from the other callers; the scale is 1 with offset 0 in both
                                    // cases.
                                    if (value is double[])
                                        scIndex = pqdComm.ObservationAddSeriesDouble(Observation, pq_scChannel, value as Array);
                                    else
                                        scIndex = pqdComm.ObservationAddSeriesData(Observation, pq_scChannel, value as Array);

                                    pqdComm.ObservationSetSeriesScale(Observation, pq_scChannel, scIndex, 1.0, 0.0);
                                    firstChannel = pq_scChannel;
                                    lastShareId = scIndex;
                                }
                            }
                            else if (floats != null && floats.Length > 0)
                            {
                                value = floats;
                                scIndex = pqdComm.ObservationAddSeriesData(Observation, pq_scChannel, value as Array);
                                pqdComm.ObservationSetSeriesScale(Observation, pq_scChannel, scIndex, 1.0, 0.0);
                                // float.MinValue is the Series default and means no nominal value;
                                // only a real nominal is written as the base quantity.
                                if (ser.NominalValue > float.MinValue)
                                {
                                    succeded = pqdComm.ObservationSetSeriesBaseQty2(Observation, pq_scChannel, scIndex, (double)ser.NominalValue);
                                }
                                if (scIndex < 0)
                                {
                                    return false;
                                }
                                // Frees the array held by the Channel object after it has been
                                // passed to the library; time series arrays are owned by the
                                // caller and left alone.
                                if (RemoveData)
                                {
                                    ch.Series[s].data = null;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the built document to FlatFileName; the export code calls Close on pqdComm
        /// afterwards.
        /// </summary>
        public bool Write()
        {
            return pqdComm.WriteNew();
        }
    }
}
