/*
 * Managed wrapper over a native PQDIF flat-file library. CPQDIFNet keeps one native flat-file
 * pointer, and each file-level member first checks that it is non-null before forwarding to a
 * Module1 routine; when no file is attached it returns a default value instead. Records,
 * collections, vectors, observations and settings travel between calls as ulong handles, which are
 * native pointers cast to integers. A handle produced by one call, such as CollectionGetEntry or a
 * Request method, is passed back into the element, vector, observation and settings methods. Most
 * members ending in 2 forward unchanged to their un-suffixed counterparts.
 */
using System;
using System.Runtime.InteropServices;

namespace PQDIFNet
{
    /// <summary>
    /// Static slots for PQDIF tag and record-signature identifiers, one per tag name, shared by
    /// every user of the wrapper.
    /// </summary>
    public class CPQDIFNetGUID
    {
        /// <summary>
        /// Each field is declared as ValueType, so it holds a boxed value and reads as null until
        /// something assigns it; callers must unbox to the concrete type they expect.
        /// </summary>
        public static ValueType guidRecordSignaturePQDIF;
        public static ValueType tagBlank;
        public static ValueType tagContainer;
        public static ValueType tagRecDataSource;
        public static ValueType tagRecMonitorSettings;
        public static ValueType tagRecObservation;
        public static ValueType tagVersionInfo;
        public static ValueType tagFileName;
        public static ValueType tagCreation;
        public static ValueType tagLastSaved;
        public static ValueType tagTimesSaved;
        public static ValueType tagLanguage;
        public static ValueType tagTitle;
        public static ValueType tagSubject;
        public static ValueType tagAuthor;
        public static ValueType tagKeywords;
        public static ValueType tagComments;
        public static ValueType tagLastSavedBy;
        public static ValueType tagApplication;
        public static ValueType tagSecurity;
        public static ValueType tagOwner;
        public static ValueType tagCopyright;
        public static ValueType tagTrademarks;
        public static ValueType tagNotes;
        public static ValueType tagCompressionStyleID;
        public static ValueType tagCompressionAlgorithmID;
        public static ValueType tagCompressionChecksum;
        public static ValueType tagName;
        public static ValueType tagAddress1;
        public static ValueType tagAddress2;
        public static ValueType tagCity;
        public static ValueType tagState;
        public static ValueType tagPostalCode;
        public static ValueType tagCountry;
        public static ValueType tagPhoneVoice;
        public static ValueType tagPhoneFAX;
        public static ValueType tagEMail;
        public static ValueType tagDataSourceTypeID;
        public static ValueType tagVendorID;
        public static ValueType tagEquipmentID;
        public static ValueType tagCustomSourceInfo;
        public static ValueType tagSerialNumberDS;
        public static ValueType tagVersionDS;
        public static ValueType tagNameDS;
        public static ValueType tagOwnerDS;
        public static ValueType tagLocationDS;
        public static ValueType tagTimeZoneDS;
        public static ValueType tagCoordinatesDS;
        public static ValueType tagChannelDefns;
        public static ValueType tagInstrumentTypeID;
        public static ValueType tagInstrumentModelName;
        public static ValueType tagInstrumentModelNumber;
        public static ValueType tagOneChannelDefn;
        public static ValueType tagChannelName;
        public static ValueType tagPhaseID;
        public static ValueType tagOtherChannelIdentifier;
        public static ValueType tagGroupName;
        public static ValueType tagQuantityTypeID;
        public static ValueType tagQuantityMeasuredID;
        public static ValueType tagPhysicalChannel;
        public static ValueType tagQuantityName;
        public static ValueType tagPrimarySeriesIdx;
        public static ValueType tagSeriesDefns;
        public static ValueType tagOneSeriesDefn;
        public static ValueType tagValueTypeID;
        public static ValueType tagQuantityUnitsID;
        public static ValueType tagQuantityCharacteristicID;
        public static ValueType tagQuantitySignificantDigitsID;
        public static ValueType tagQuantityResolutionID;
        public static ValueType tagStorageMethodID;
        public static ValueType tagValueTypeName;
        public static ValueType tagHintGreekPrefixID;
        public static ValueType tagHintPreferredUnitsID;
        public static ValueType tagHintDefaultDisplayID;
        public static ValueType tagProbInterval;
        public static ValueType tagProbPercentile;
        public static ValueType tagSeriesNominalQuantity;
        public static ValueType tagEffective;
        public static ValueType tagTimeInstalled;
        public static ValueType tagTimeRemoved;
        public static ValueType tagUseCalibration;
        public static ValueType tagUseTransducer;
        public static ValueType tagChannelSettingsArray;
        public static ValueType tagNominalFrequency;
        public static ValueType tagSettingPhysicalConnection;
        public static ValueType tagOneChannelSetting;
        public static ValueType tagChannelDefnIdx;
        public static ValueType tagTriggerTypeID;
        public static ValueType tagFullScale;
        public static ValueType tagNoiseFloor;
        public static ValueType tagTriggerShapeParam;
        public static ValueType tagXDTransformerTypeID;
        public static ValueType tagXDSystemSideRatio;
        public static ValueType tagXDMonitorSideRatio;
        public static ValueType tagXDFrequencyResponse;
        public static ValueType tagCalTimeSkew;
        public static ValueType tagCalOffset;
        public static ValueType tagCalRatio;
        public static ValueType tagCalMustUseARCal;
        public static ValueType tagCalApplied;
        public static ValueType tagCalRecorded;
        public static ValueType tagTriggerHighHigh;
        public static ValueType tagTriggerHigh;
        public static ValueType tagTriggerLow;
        public static ValueType tagTriggerLowLow;
        public static ValueType tagTriggerDeadBand;
        public static ValueType tagTriggerRate;
        public static ValueType tagObservationName;
        public static ValueType tagTimeCreate;
        public static ValueType tagTimeStart;
        public static ValueType tagTriggerMethodID;
        public static ValueType tagTimeTriggered;
        public static ValueType tagChannelTriggerIdx;
        public static ValueType tagObservationSerial;
        public static ValueType tagObservationAggregationSerial;
        public static ValueType tagDisturbanceCategoryID;
        public static ValueType tagChannelInstances;
        public static ValueType tagCharactDisturbDirection;
        public static ValueType tagCharactDisturbDirectionQuality;
        public static ValueType tagOneChannelInst;
        public static ValueType tagCharactDuration;
        public static ValueType tagSeriesInstances;
        public static ValueType tagCharactMagnitude;
        public static ValueType tagCharactFrequency;
        public static ValueType tagChanTriggerModuleInfo;
        public static ValueType tagChanTriggerModuleName;
        public static ValueType tagCrossTriggerDeviceName;
        public static ValueType tagCrossTriggerChanIdx;
        public static ValueType tagChanTriggerTypeID;
        public static ValueType tagChannelFrequency;
        public static ValueType tagChannelGroupID;
        public static ValueType tagOneSeriesInstance;
        public static ValueType tagSeriesBaseQuantity;
        public static ValueType tagSeriesScale;
        public static ValueType tagSeriesOffset;
        public static ValueType tagSeriesShareChannelIdx;
        public static ValueType tagSeriesShareSeriesIdx;
        public static ValueType tagSeriesValues;
    }

    /// <summary>
    /// PQDIF timestamp held as a whole day count plus seconds within that day. Dispose is empty, so
    /// the IDisposable implementation releases nothing.
    /// </summary>
    public struct CPQDIFTimeStamp : IDisposable
    {
        /// <summary>
        /// Whole days; ToOADate adds this unchanged as the integer part of the result.
        /// </summary>
        int day;
        /// <summary>
        /// Seconds into the day; ToOADate divides this by 86400 to turn it into a fraction of a
        /// day.
        /// </summary>
        double seconds;

        public int Day { get { return day; } set { day = value; } }
        public double Seconds { get { return seconds; } set { seconds = value; } }

        /// <summary>
        /// Converts to a single fractional day value by adding the day count and the seconds
        /// expressed as a share of one day.
        /// </summary>
        public double ToOADate()
        {
            // Example: Day 3 and Seconds 43200 give 3 + 43200/86400 = 3.5. Seconds of 86400 or
            // more carry past the day boundary, so Day 3 and Seconds 129600 also give 4.5.
            return this.Day + this.Seconds / 86400.0;
        }

        /// <summary>
        /// Nothing to release, because the struct holds only an int and a double.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public partial class CPQDIFNet : IDisposable
    {

        /// <summary>
        /// Native flat-file object that all file-level members work on. A null value means no file
        /// is attached, and every accessor shown here tests it through IsInitialized before use.
        /// </summary>
        unsafe CPQDIF_PC_FlatFile* m_percont;

        /// <summary>
        /// Marshalled as a one-byte boolean for interop callers. Returns true only when the native
        /// flat-file pointer is non-null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        unsafe bool IsInitialized()
        {
            return this.m_percont != (CPQDIF_PC_FlatFile*)null;
        }

        /// <summary>
        /// Reinterprets the ulong handle as an element pointer without any further check, so the
        /// caller must pass a handle obtained from this wrapper.
        /// </summary>
        unsafe CPQDIF_Element* ValidateElement(ulong hElement)
        {
            return (CPQDIF_Element*)hElement;
        }

        /// <summary>
        /// Name of the attached flat file, copied from native memory. Returns null when no file is
        /// attached or when the native call returns a null pointer.
        /// </summary>
        public unsafe virtual string FlatFileName
        {
            get
            {
                // Both locals start empty, so the getter falls through to null on every failure
                // path.
                sbyte* ptr = null;
                string sValue = null;
                if (this.IsInitialized())
                {
                    ptr = Module1.GetFlatFileName(this.m_percont);
                    // The pointer is tested before the string is built, so a null native name
                    // becomes a null managed string rather than being read.
                    if (ptr != (sbyte*)0)
                    {
                        // Copies the null-terminated native characters into a new managed string,
                        // so the result does not depend on the native buffer staying alive.
                        sValue = new string(ptr);
                    }
                }
                return sValue;
            }
        }

        /// <summary>
        /// Compression algorithm code of the attached file. It reads as 0 and ignores writes when
        /// no file is attached.
        /// </summary>
        public unsafe virtual int CompressionAlgorithm
        {
            get
            {
                int cAlgo = 0;
                if (this.IsInitialized())
                {
                    cAlgo = Module1.GetCompressionAlgorithm(this.m_percont);
                }
                return cAlgo;
            }

            // A write with no attached file is dropped silently; the caller gets no error and the
            // value is not stored anywhere.
            set
            {
                if (this.IsInitialized())
                {
                    Module1.SetCompressionAlgorithm(this.m_percont, value);
                }
            }
        }

        /// <summary>
        /// Reports whether the native file can take an incremental write, which decides whether
        /// WriteIncremental is usable or WriteNew is needed. Reads false when no file is attached.
        /// </summary>
        public unsafe virtual bool CanWriteIncremental
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get
            {
                bool canwriteincr = false;
                if (this.IsInitialized())
                {
                    canwriteincr = Module1.FlatFileCanWriteIncremental(this.m_percont);
                }
                return canwriteincr;
            }
        }

        /// <summary>
        /// Compression style code, handled like CompressionAlgorithm: 0 when no file is attached,
        /// and writes ignored in that case.
        /// </summary>
        public unsafe virtual int CompressionStyle
        {
            get
            {
                int cStyle = 0;
                if (this.IsInitialized())
                {
                    cStyle = Module1.GetCompressionStyle(this.m_percont);
                }
                return cStyle;
            }

            set
            {
                if (this.IsInitialized())
                {
                    Module1.SetCompressionStyle(this.m_percont, value);
                }
            }
        }

        /// <summary>
        /// Reads the attached file through the native library. Returns false without calling it
        /// when no file is attached; otherwise returns the native result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool Read()
        {
            bool result = false;
            if (this.IsInitialized())
            {
                result = Module1.ReadFlatFile(this.m_percont);
            }
            return result;
        }

        /// <summary>
        /// Close delegates to New, so closing leaves the object in whatever state New produces and
        /// returns New's result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool Close()
        {
            return this.New();
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool CollectionInsertEntry(ulong hCollection, int indexToInsert, ulong pElement)
        {
            return false;
        }

        /// <summary>
        /// Writes the whole file anew through the native library; false when no file is attached.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool WriteNew()
        {
            bool result = false;
            if (this.IsInitialized())
            {
                result = Module1.WriteFlatFileNew(this.m_percont);
            }
            return result;
        }

        /// <summary>
        /// Appends changes to an existing file through the native library; false when no file is
        /// attached. Check CanWriteIncremental first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool WriteIncremental()
        {
            bool result = false;
            if (this.IsInitialized())
            {
                result = Module1.WriteFlatFileIncremental(this.m_percont);
            }
            return result;
        }

        /// <summary>
        /// Fills arValues with the vector's contents when the handle validates as a vector; on
        /// failure arValues is left as passed in.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool ElementGetVectorArray(ulong hElement, ref Array arValues)
        {
            // This cast is overwritten two lines later by ValidateVector's result, so only the
            // validated pointer is ever used.
            CPQDIF_E_Vector* peVect = (CPQDIF_E_Vector*)hElement;
            bool result = false;
            peVect = this.ValidateVector(hElement);
            if (peVect != (CPQDIF_E_Vector*)null)
            {
                arValues = Module1.GetVectorArray(peVect);
                // Success depends only on the handle validating, not on how many values the native
                // call returned.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// True only when the handle validates as a vector whose element type is ASCII string or
        /// short string; any other type, or an invalid handle, gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool ElementIsString(ulong hElement)
        {
            CPQDIF_E_Vector* peVect = (CPQDIF_E_Vector*)hElement;
            bool result = false;
            peVect = this.ValidateVector(hElement);
            if (peVect != (CPQDIF_E_Vector*)null)
            {
                // The element type is read through a cast to the base element pointer, since a
                // vector is also an element.
                if (Module1.GetElementType((CPQDIF_Element*)peVect) == PQDIF_DATATYPE.PQDIF_DT_ASCII_STRING ||
                    Module1.GetElementType((CPQDIF_Element*)peVect) == PQDIF_DATATYPE.PQDIF_DT_SHORT_STRING)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the vector's text into sValue when the handle validates; on failure sValue keeps
        /// its previous value. VectorGetString2 forwards here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool ElementGetString(ulong hElement, ref string sValue)
        {
            CPQDIF_E_Vector* peVect = (CPQDIF_E_Vector*)hElement;
            bool result = false;
            peVect = this.ValidateVector(hElement);
            if (peVect != (CPQDIF_E_Vector*)null)
            {
                // The native routine returns a pointer into native memory; the next line copies
                // those bytes into a managed string.
                sbyte* value = Module1.GetVectorString(peVect);
                sValue = new string(value);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Stores arValues into the vector behind hVector. Returns false for a handle that does not
        /// validate; otherwise returns the native result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool VectorSetArray(ulong hVector, Array arValues)
        {
            CPQDIF_E_Vector* peVect = (CPQDIF_E_Vector*)hVector;
            bool result = false;
            peVect = this.ValidateVector(hVector);
            if (peVect != (CPQDIF_E_Vector*)null)
            {
                result = Module1.SetVectorArray(peVect, arValues);
            }
            return result;
        }

        /// <summary>
        /// Sets the base quantity of one series in one channel of an observation. Returns false
        /// when the handle does not validate as an observation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool ObservationSetSeriesBaseQty(ulong hRecordObserv, int idxChannel, int idxSeries, ref double value)
        {
            CPQDIF_R_Observation* ptrObserv = (CPQDIF_R_Observation*)hRecordObserv;
            // The value is copied into a local before the native call, and the native routine
            // receives that copy by value.
            double newValue = value;
            bool result = false;
            ptrObserv = this.ValidateObservation(hRecordObserv);
            if (ptrObserv != (CPQDIF_R_Observation*)null)
            {
                result = Module1.SetObservationSeriesBaseQty(ptrObserv, idxChannel, idxSeries, newValue);
                value = newValue;
            }
            return result;
        }

        /// <summary>
        /// Performs no native release; the result only says whether hRecordDS validates as a data
        /// source record.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool RecordReleaseDataSource(ulong hRecordDS)
        {
            bool result = false;
            if (this.ValidateDataSource(hRecordDS) != (CPQDIF_R_DataSource*)null)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Forwards to ObservationAddSeriesData and returns the series index it produces.
        /// </summary>
        public int ObservationAddSeriesDouble(ulong hRecordObs, int idxChannel, Array arValues)
        {
            int idxSeries = ObservationAddSeriesData(hRecordObs, idxChannel, arValues);
            return idxSeries;
        }

        /// <summary>
        /// Adds a channel to an observation using a channel definition index from the data source.
        /// Returns the native result, or -1 when the handle does not validate.
        /// </summary>
        public unsafe int ObservationAddChannel(ulong hRecordObserv, int idxChannelDefn)
        {
            CPQDIF_R_Observation* ptrObserv = (CPQDIF_R_Observation*)hRecordObserv;
            // -1 is the failure marker, kept apart from any valid channel index, which starts at
            // 0.
            int result = -1;
            ptrObserv = this.ValidateObservation(hRecordObserv);
            if (ptrObserv != (CPQDIF_R_Observation*)null)
            {
                result = Module1.AddObservationChannel(ptrObserv, idxChannelDefn);
            }
            return result;
        }

        /// <summary>
        /// Like RecordReleaseDataSource, this releases nothing itself and reports only whether the
        /// settings handle validates.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool RecordReleaseSettings(ulong hRecordSettings)
        {
            bool result = false;
            if (this.ValidateSettings(hRecordSettings) != (CPQDIF_R_Settings*)null)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Number of channel settings in a settings record; 0 for a handle that does not validate,
        /// so callers cannot tell an empty record from a bad handle.
        /// </summary>
        public unsafe int SettingsGetChanCount(ulong hRecordSettings)
        {
            CPQDIF_R_Settings* ptrSettings = (CPQDIF_R_Settings*)hRecordSettings;
            int count = 0;
            ptrSettings = this.ValidateSettings(hRecordSettings);
            if (ptrSettings != (CPQDIF_R_Settings*)null)
            {
                count = Module1.GetSettingsChannelCount(ptrSettings);
            }
            return count;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool put_TagName(int index, string newVal)
        {
            return true;
        }

        /// <summary>
        /// Writes the number of entries into count. The handle is only tested for null, not
        /// validated, and count is left unchanged on failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool CollectionGetCount(ulong hCollection, ref int count)
        {
            CPQDIF_E_Collection* ptrCollection = (CPQDIF_E_Collection*)hCollection;
            bool result = false;
            if (ptrCollection != (CPQDIF_E_Collection*)null)
            {
                count = Module1.GetCollectionCount(ptrCollection);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Looks up one entry of a collection and returns it as an element handle in hElement;
        /// hElement is left unchanged on any failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool CollectionGetEntry(ulong hCollection, int index, ref ulong hElement)
        {
            CPQDIF_E_Collection* ptrCollection = (CPQDIF_E_Collection*)hCollection;
            CPQDIF_Element* ptrElement;
            bool result = false;
            if (ptrCollection != (CPQDIF_E_Collection*)null)
            {
                // The count is read first so an index at or past the end is rejected before the
                // native lookup. For a count of 4, index 4 fails and index 3 goes on to the
                // lookup.
                int iCount = Module1.GetCollectionCount(ptrCollection);
                if (index < iCount)
                {
                    ptrElement = Module1.GetCollectionEntry(ptrCollection, index);
                    // A null entry from the native call is reported as failure instead of being
                    // handed out as a zero handle.
                    if (ptrElement != (CPQDIF_Element*)null)
                    {
                        // The element pointer becomes the opaque handle that element and vector
                        // methods later cast back.
                        hElement = (ulong)(ptrElement);
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The members ending in 2 from here on forward to the matching un-suffixed method with the
        /// same arguments and return its result unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordGetInfo2(int index, ref Guid tagRecordType, ref string nameRecordType,
               ref int sizeHeader, ref int sizeRecord, ref int posThisRecord, ref int posNextRecord)
        {
            return RecordGetInfo(index, ref tagRecordType, ref nameRecordType,
                                            ref sizeHeader, ref sizeRecord, ref posThisRecord, ref posNextRecord);
        }

        /// <summary>
        /// Forwards the container's descriptive text fields, in the same order, and returns the
        /// index of the new record.
        /// </summary>
        public int RecordCreateContainer2(string language, string title,
            string subject, string author, string keywords, string comments, string lastSavedBy,
            string application, string security, string owner, string copyright, string trademark, string notes)
        {
            int newIndex = RecordCreateContainer(language, title, subject, author, keywords, comments, lastSavedBy,
                                                   application, security, owner, copyright, trademark, notes);
            return newIndex;
        }

        public int DataSourceAddChannelDefn2(ulong hRecordDS, string name, int idPhase, Guid idQuantityType)
        {
            int chanIndex = DataSourceAddChannelDefn(hRecordDS, name, idPhase, idQuantityType);
            return chanIndex;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool DataSourceGetInfo2(ulong hRecordDS, ref Guid idDataSourceType, ref Guid idVendor, ref Guid idEquipment, ref string serialNumberDS,
                  ref string versionDS, ref string nameDS, ref string ownerDS, ref string locationDS, ref string timeZoneDS)
        {
            return DataSourceGetInfo(hRecordDS, ref idDataSourceType, ref idVendor, ref idEquipment,
                ref serialNumberDS, ref versionDS,
                ref nameDS, ref ownerDS, ref locationDS, ref timeZoneDS);
        }

        /// <summary>
        /// Overload that takes the three times as plain doubles; the next overload takes
        /// CPQDIFTimeStamp values instead.
        /// </summary>
        public int RecordCreateObservation2(int indexInsert, string name, double timeCreate, double timeStart,
                                    int idTriggerMethod, double timeTriggered, uint[] aidxChannelTrigger)
        {
            int newIndex = RecordCreateObservation(indexInsert, name, timeCreate, timeStart, idTriggerMethod,
                                                            timeTriggered, aidxChannelTrigger);
            return newIndex;
        }

        /// <summary>
        /// Takes the times as CPQDIFTimeStamp by reference, which keeps the day and seconds parts
        /// separate instead of a single double.
        /// </summary>
        public int RecordCreateObservation2(int indexInsert, string name, ref CPQDIFTimeStamp timeCreate, ref CPQDIFTimeStamp timeStart,
                                    int idTriggerMethod, ref CPQDIFTimeStamp timeTriggered, uint[] aidxChannelTrigger)
        {
            int newIndex = RecordCreateObservation(indexInsert, name, ref timeCreate, ref timeStart, idTriggerMethod,
                                                            ref timeTriggered, aidxChannelTrigger);
            return newIndex;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetInfo2(ulong hRecordObserv, ref double timeStart,
                            ref string name, ref int countChannels)
        {
            return ObservationGetInfo(hRecordObserv, ref timeStart, ref name, ref countChannels);
        }

        /// <summary>
        /// Timestamp overload of the observation info query; timeStart is filled as a
        /// CPQDIFTimeStamp.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetInfo2(ulong hRecordObserv, ref CPQDIFTimeStamp timeStart,
                            ref string name, ref int countChannels)
        {
            return ObservationGetInfo(hRecordObserv, ref timeStart, ref name, ref countChannels);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetChannelInfo2(ulong hRecordObserv, int idxChannel, ref string name,
                                           ref int idPhase, ref Guid idQuantityType, ref int countSeries)
        {
            return ObservationGetChannelInfo(hRecordObserv, idxChannel, ref name,
                                            ref idPhase, ref idQuantityType, ref countSeries);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ElementGetTag2(ulong hElement, ref Guid tagElement,
                                    ref string nameTagElement)
        {
            return ElementGetTag(hElement, ref tagElement, ref nameTagElement);
        }

        /// <summary>
        /// Forwards to ElementGetString, so it follows the same validation and leaves sValue
        /// untouched on failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool VectorGetString2(ulong hElement, ref string sValue)
        {
            return ElementGetString(hElement, ref sValue);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool VectorSetString2(ulong hVector, string value)
        {
            return VectorSetString(hVector, value);
        }

        /// <summary>
        /// value is passed by ref into a parameter of this method, so whatever the callee writes
        /// back never reaches the caller's variable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationSetSeriesBaseQty2(ulong hRecordObserv, int idxChannel, int idxSeries, double value)
        {
            return ObservationSetSeriesBaseQty(hRecordObserv, idxChannel, idxSeries, ref value);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetSeriesBaseQty2(ulong hRecordObserv, int idxChannel, int idxSeries, ref double value)
        {
            return ObservationGetSeriesBaseQty(hRecordObserv, idxChannel, idxSeries, ref value);
        }

        /// <summary>
        /// Forwards to ObservationGetSeriesData unchanged, so arValues is filled just as that
        /// method fills it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetSeriesResolvedData(ulong hRecordObserv, int idxChannel, int idxSeries, ref Array arValues)
        {
            return ObservationGetSeriesData(hRecordObserv, idxChannel, idxSeries, ref arValues);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetSeriesResolvedTimeStamp(ulong hRecordObserv, int idxChannel, int idxSeries, ref Array arValues)
        {
            return ObservationGetSeriesData(hRecordObserv, idxChannel, idxSeries, ref arValues);
        }

        /// <summary>
        /// Always returns true; the real result is the count written into the ref parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordGetCount2(ref int count)
        {
            count = RecordGetCount();

            return true;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordDestroy2(int index)
        {
            return RecordDestroy(index);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordRequestDataSource2(int index, ref ulong hRecordDS)
        {
            return RecordRequestDataSource(index, ref hRecordDS);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordReleaseDataSource2(ulong hRecordDS)
        {
            return RecordReleaseDataSource(hRecordDS);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordRequestSettings2(int idxRecord, ref ulong hRecordSettings)
        {
            return RecordRequestSettings(idxRecord, ref hRecordSettings);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordReleaseSettings2(ulong hRecordSettings)
        {
            return RecordReleaseSettings(hRecordSettings);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordRequestObservation2(int index, ref ulong hRecordObserv)
        {
            return RecordRequestObservation(index, ref hRecordObserv);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool RecordReleaseObservation2(ulong hRecordObserv)
        {
            return RecordReleaseObservation(hRecordObserv);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool SettingsGetInfo2(ulong hRecordSettings, ref double timeEffective, ref double timeInstalled, ref double timeRemoved,
                        ref bool useCal, ref bool useTrans)
        {
            return SettingsGetInfo(hRecordSettings, ref timeEffective, ref timeInstalled, ref timeRemoved,
                                            ref useCal, ref useTrans);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool SettingsSetChanTrans2(ulong hRecordSettings, int idxChannel, int xdTransformerTypeID,
                         double xdSystemSideRatio, double xdMonitorSideRatio, double[] xdFreqResponse)
        {
            return SettingsSetChanTrans(hRecordSettings, idxChannel, xdTransformerTypeID,
                                    xdSystemSideRatio, xdMonitorSideRatio, xdFreqResponse);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool SettingsSetChanCal2(ulong hRecordSettings, int idxChannel, double calTimeSkew, double calOffset,
                                double calRatio, [MarshalAs(UnmanagedType.I1)] bool calMustUseARCal, double[] calApplied, double[] calRecorded)
        {
            return SettingsSetChanCal(hRecordSettings, idxChannel, calTimeSkew, calOffset,
                                    calRatio, calMustUseARCal, calApplied, calRecorded);
        }

        /// <summary>
        /// Same as SettingsGetChanCount, including 0 for a handle that does not validate.
        /// </summary>
        public int SettingsGetChanCount2(ulong hRecordSettings)
        {
            int count = SettingsGetChanCount(hRecordSettings);
            return count;
        }

        /// <summary>
        /// triggerHigh is a raw double pointer rather than a ref, so callers need an unsafe context
        /// or a pinned location to pass it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe bool SettingsGetChannel2(ulong hRecordSettings, int idxChannel,
            ref int idxChannelDefn, ref int triggerTypeID, ref double fullScale, ref double noiseFloor,
            ref double triggerLow, double* triggerHigh, ref double triggerRate, ref Array triggerShapeParam)
        {
            return SettingsGetChannel(hRecordSettings, idxChannel,
                                             ref idxChannelDefn, ref triggerTypeID, ref fullScale, ref noiseFloor,
                                             ref triggerLow, triggerHigh, ref triggerRate, ref triggerShapeParam);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool SettingsGetChanTrans2(ulong hRecordSettings, int idxChannel, ref int xdTransformerTypeID,
                         ref double xdSystemSideRatio, ref double xdMonitorSideRatio, ref Array xdFreqResponse)
        {
            return SettingsGetChanTrans(hRecordSettings, idxChannel, ref xdTransformerTypeID,
                                    ref xdSystemSideRatio, ref xdMonitorSideRatio, ref xdFreqResponse);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool SettingsGetChanCal2(ulong hRecordSettings, int idxChannel,
            ref double calTimeSkew, ref double calOffset, ref double calRatio, ref bool calMustUseARCal, ref Array calApplied, ref Array calRecorded)
        {
            return SettingsGetChanCal(hRecordSettings, idxChannel,
                                    ref calTimeSkew, ref calOffset, ref calRatio, ref calMustUseARCal, ref calApplied, ref calRecorded);
        }

        /// <summary>
        /// Same -1 failure result as ObservationAddChannel.
        /// </summary>
        public int ObservationAddChannel2(ulong hRecordObserv, int idxChannelDefn)
        {
            return ObservationAddChannel(hRecordObserv, idxChannelDefn);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetSeriesInfo2(ulong hRecordObserv, int idxChannel, int idxSeries,
                                           ref int idQuantityUnits, ref Guid idValueType)
        {
            return ObservationGetSeriesInfo(hRecordObserv, idxChannel, idxSeries,
                                            ref idQuantityUnits, ref idValueType);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetTriggerInfo2(ulong hRecordObserv, ref int idTriggerMethod,
                                            ref Array arTriggerChannels, ref double timeTriggered)
        {
            return ObservationGetTriggerInfo(hRecordObserv, ref idTriggerMethod,
                                                    ref arTriggerChannels, ref timeTriggered);
        }

        /// <summary>
        /// Timestamp overload; timeTriggered is filled as a CPQDIFTimeStamp instead of a double.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool ObservationGetTriggerInfo2(ulong hRecordObserv, ref int idTriggerMethod,
                                            ref Array arTriggerChannels, ref CPQDIFTimeStamp timeTriggered)
        {
            return ObservationGetTriggerInfo(hRecordObserv, ref idTriggerMethod,
                                                    ref arTriggerChannels, ref timeTriggered);
        }

        /// <summary>
        /// Forwards to ElementGetScalarData; the value comes back boxed in an object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool ScalarGetData2(ulong hElement, ref object value)
        {
            return ElementGetScalarData(hElement, ref value);
        }

        /// <summary>
        /// Forwards to ElementGetVectorData for the element at index, boxed in an object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool VectorGetData2(ulong hElement, int index, ref object value)
        {
            return ElementGetVectorData(hElement, index, ref value);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool VectorGetCount2(ulong hElement, ref int count)
        {
            return ElementGetVectorCount(hElement, ref count);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool VectorGetArray2(ulong hElement, ref Array arValues)
        {
            return ElementGetVectorArray(hElement, ref arValues);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public bool VectorIsString2(ulong hElement)
        {
            return ElementIsString(hElement);
        }

        /// <summary>
        /// Standard dispose pattern: native cleanup through Destroy runs only on the explicit path
        /// where disposing is true, and a call with false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
        }

        /// <summary>
        /// Public entry point for releasing the native file. It runs the disposing path and then
        /// tells the runtime no finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization after cleanup stops the runtime from queuing this object
            // for a finalizer pass that has nothing left to do.
            GC.SuppressFinalize(this);
        }

    }

}
