/*
 * Holds the identifier tables and enumerations that the writer and export code pass to the PQDIF
 * library. Each identifier is a four-int array that ToGuid packs into a Guid, grouped by kind in
 * static classes. StaticToString can map an array back to its field name, since every table field
 * is a public static int[]. The enums give the integer codes sent directly to the library for
 * phases, units, quantities, triggers, compression and element kinds, and several helpers compute
 * with their values.
 */
using PQDIFNet;

namespace PQDif
{
    public partial class PQDif
    {
        /// <summary>
        /// Vendor identifiers for DataSourceInfo.VendorID; the export uses PUBLICDOMAIN.
        /// </summary>
        public static class VendorID
        {
            /// <summary>
            /// Entries without a summary are named only by their field name.
            /// </summary>
            public static readonly int[] SATEC = new int[] { -489009023, 299073499, 1073756571, 674049029 };
            /// <summary>
            /// WPT Smart Power Monitors
            /// </summary>
            public static readonly int[] WPT = new int[] { -489009022, 299073499, 1073756571, 674049029 };
            /// <summary>
            /// No vendor
            /// </summary>
            public static readonly int[] NONE = new int[] { -424339711, 298841927, -2147448419, -1552929081 };
            public static readonly int[] BMI = new int[] { -424339710, 298841927, -2147448419, -1552929081 };
            public static readonly int[] BPA = new int[] { -424339709, 298841927, -2147448419, -1552929081 };
            public static readonly int[] CESI = new int[] { -424339708, 298841927, -2147448419, -1552929081 };
            public static readonly int[] COOPER = new int[] { -424339707, 298841927, -2147448419, -1552929081 };
            public static readonly int[] DCG = new int[] { -424339706, 298841927, -2147448419, -1552929081 };
            public static readonly int[] DRANETZ = new int[] { -424339705, 298841927, -2147448419, -1552929081 };
            public static readonly int[] EDF = new int[] { -424339704, 298841927, -2147448419, -1552929081 };
            /// <summary>
            /// EPRI Power Quality Monitor
            /// </summary>
            public static readonly int[] EPRI = new int[] { -424339703, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ELECTROTEK = new int[] { -424339702, 298841927, -2147448419, -1552929081 };
            public static readonly int[] FLUKE = new int[] { -424339701, 298841927, -2147448419, -1552929081 };
            public static readonly int[] HYDROQUEBEC = new int[] { -424339700, 298841927, -2147448419, -1552929081 };
            public static readonly int[] IEEE = new int[] { -424339699, 298841927, -2147448419, -1552929081 };
            public static readonly int[] KREISSJOHNSON = new int[] { -424339698, 298841927, -2147448419, -1552929081 };
            public static readonly int[] METROSONIC = new int[] { -424339697, 298841927, -2147448419, -1552929081 };
            public static readonly int[] PML = new int[] { -424339696, 298841927, -2147448419, -1552929081 };
            public static readonly int[] PSI = new int[] { -424339695, 298841927, -2147448419, -1552929081 };
            public static readonly int[] PTI = new int[] { -424339694, 298841927, -2147448419, -1552929081 };
            /// <summary>
            /// Default vendor of every DataSourceInfo, and therefore of every exported data-source
            /// record.
            /// </summary>
            public static readonly int[] PUBLICDOMAIN = new int[] { -424339693, 298841927, -2147448419, -1552929081 };
            public static readonly int[] RPM = new int[] { -424339692, 298841927, -2147448419, -1552929081 };
            public static readonly int[] SQUAREDPOWERLOGIC = new int[] { -424339691, 298841927, -2147448419, -1552929081 };
            public static readonly int[] TELOG = new int[] { -424339690, 298841927, -2147448419, -1552929081 };
            /// <summary>
            /// Power Measure Inc.
            /// </summary>
            public static readonly int[] PMI = new int[] { 1620758208, 299145533, 1162130340, 21587 };
            /// <summary>
            /// Metone
            /// </summary>
            public static readonly int[] METONE = new int[] { -1246373279, 299164385, -536815230, -1801424232 };
            /// <summary>
            /// Trinergi
            /// </summary>
            public static readonly int[] TRINERGI = new int[] { 265659304, 299030330, 1162100396, 21587 };
            /// <summary>
            /// General Electric
            /// </summary>
            public static readonly int[] GE = new int[] { 1375911168, 299181148, 1162130340, 21587 };

            /// <summary>
            /// Qwave-LEM Interface Inc.
            /// </summary>
            public static readonly int[] LEM = new int[] { -2134595806, 299116566, 1073788042, 646801669 };

            public static readonly int[] ACTL = new int[] { -2134595743, 299116566, 1073788042, 646801669 };

            /// <summary>
            /// Advantech Co., Ltd 研華股份有限公司
            /// </summary>
            public static readonly int[] ADVANTECH = new int[] { 1695520911, 1203255180, -875762246, -677735105 };

            /// <summary>
            /// Elcom
            /// </summary>
            public static readonly int[] ELCOM = new int[] { -135664784, 299265821, 536916892, 994382048 };
        }

        /// <summary>
        /// Kinds of data source for DataSourceInfo.DataSourceId.
        /// </summary>
        public static class DataSourceID
        {
            /// <summary>
            /// Default of DataSourceInfo.DataSourceId, used by every export.
            /// </summary>
            public static readonly int[] MEASURE = new int[] { -424339664, 298841927, -2147448419, -1552929081 };
            public static readonly int[] MANUAL = new int[] { -424339663, 298841927, -2147448419, -1552929081 };
            public static readonly int[] SIMULATE = new int[] { -424339662, 298841927, -2147448419, -1552929081 };
            public static readonly int[] BENCHMARK = new int[] { -424339661, 298841927, -2147448419, -1552929081 };
            public static readonly int[] DEBUG = new int[] { -424339660, 298841927, -2147448419, -1552929081 };

        }

        /// <summary>
        /// Equipment identifiers for DataSourceInfo.EquipmentId, which is null by default and then
        /// sent as Guid.Empty. StaticToString returns the first field whose values match, so field
        /// order decides the name shown if two entries are ever equal.
        /// </summary>
        public static class EquipmentID
        {
            public static readonly int[] WPT_5530 = new int[] { -489009021, 299073499, 1073756571, 674049029 };
            public static readonly int[] WPT_5540 = new int[] { -489009020, 299073499, 1073756571, 674049029 };

            /// <summary>
            /// Equipment entries from one vendor need not share the pattern of that vendor's other
            /// entries; each array is used as a whole.
            /// </summary>
            public static readonly int[] BMI_3100 = new int[] { -239057024, 299061499, 1162100396, 21587 };
            public static readonly int[] BMI_7100 = new int[] { -424339689, 298841927, -2147448419, -1552929081 };
            public static readonly int[] BMI_8010 = new int[] { -424339688, 298841927, -2147448419, -1552929081 };
            public static readonly int[] BMI_8020 = new int[] { -424339687, 298841927, -2147448419, -1552929081 };
            public static readonly int[] BMI_9010 = new int[] { -424339686, 298841927, -2147448419, -1552929081 };

            public static readonly int[] COOPER_VHARM = new int[] { -424339685, 298841927, -2147448419, -1552929081 };
            public static readonly int[] COOPER_VFLICKER = new int[] { -424339684, 298841927, -2147448419, -1552929081 };

            public static readonly int[] DCG_EMTP = new int[] { -424339683, 298841927, -2147448419, -1552929081 };

            public static readonly int[] DRANETZ_656 = new int[] { -424339682, 298841927, -2147448419, -1552929081 };
            public static readonly int[] DRANETZ_658 = new int[] { -424339681, 298841927, -2147448419, -1552929081 };

            public static readonly int[] ETK_TESTPROGRAM = new int[] { -424339679, 298841927, -2147448419, -1552929081 };

            public static readonly int[] DRANETZ_8000 = new int[] { -424339680, 298841927, -2147448419, -1552929081 };

            public static readonly int[] ETK_PQDIFEDITOR = new int[] { -424339678, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ETK_PASS = new int[] { -424339677, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ETK_SUPERHARM = new int[] { -424339676, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ETK_SUPERTRAN = new int[] { -424339675, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ETK_TOP = new int[] { -424339674, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ETK_PQVIEW = new int[] { -424339673, 298841927, -2147448419, -1552929081 };
            public static readonly int[] ETK_HARMONI = new int[] { -424339672, 298841927, -2147448419, -1552929081 };

            public static readonly int[] FLUKE_CUR = new int[] { -424339671, 298841927, -2147448419, -1552929081 };
            public static readonly int[] IEEE_COMTRADE = new int[] { -424339669, 298841927, -2147448419, -1552929081 };
            public static readonly int[] FLUKE_F41 = new int[] { -424339670, 298841927, -2147448419, -1552929081 };


            public static readonly int[] PUBLIC_ATP = new int[] { -424339668, 298841927, -2147448419, -1552929081 };
            public static readonly int[] METROSONIC_M1 = new int[] { -424339667, 298841927, -2147448419, -1552929081 };
            public static readonly int[] SQD_SMS = new int[] { -424339666, 298841927, -2147448419, -1552929081 };
            public static readonly int[] TELOG_M1 = new int[] { -424339665, 298841927, -2147448419, -1552929081 };

            public static readonly int[] PML_3710 = new int[] { 139929296, 298851776, -2147448419, -1552929081 };
            public static readonly int[] PML_3720 = new int[] { 139929297, 298851776, -2147448419, -1552929081 };
            public static readonly int[] PML_3800 = new int[] { 139929298, 298851776, -2147448419, -1552929081 };
            public static readonly int[] PML_7300 = new int[] { 139929299, 298851776, -2147448419, -1552929081 };
            public static readonly int[] PML_7700 = new int[] { 139929300, 298851776, -2147448419, -1552929081 };
            public static readonly int[] PML_VIP = new int[] { 139929301, 298851776, -2147448419, -1552929081 };
            public static readonly int[] PML_LOGSERVER = new int[] { 139929302, 298851776, -2147448419, -1552929081 };

            public static readonly int[] METONE_ELT15 = new int[] { -1246373278, 299164385, -536815230, -1801424232 };
            public static readonly int[] PMI_SCANNER = new int[] { 1620758209, 299145533, 1162130340, 21587 };


            public static readonly int[] ADVANTECH_ADAM4017 = new int[] { -1833461893, 1197870082, 937283477, 397717148 };
            public static readonly int[] ETK_DSS = new int[] { -750273946, 299164492, -536815230, -1801424232 };
            public static readonly int[] ADVANTECH_ADAM4018 = new int[] { 805836062, 1141187351, -1276666203, -1452865870 };
            public static readonly int[] ADVANTECH_ADAM4018M = new int[] { 974845959, 1173885767, -2114688362, -1910460730 };
            public static readonly int[] ADVANTECH_ADAM4052 = new int[] { -1950727829, 1175889900, -27684981, 1026705879 };


            public static readonly int[] BMI_8800 = new int[] { -411231615, 299176501, 268472483, -867265884 };
            public static readonly int[] TRINERGI_PQM = new int[] { 265659306, 299030330, 1162100396, 21587 };

            public static readonly int[] MEDCAL = new int[] { -205545311, 299035527, 1162100396, 21587 };

            public static readonly int[] GE_KV = new int[] { 1375911169, 299181148, 1162130340, 21587 };
            public static readonly int[] GE_KV2 = new int[] { 1375911171, 299181148, 1162130340, 21587 };
            public static readonly int[] ACUMENTRICS_CONTROL = new int[] { 1375911172, 299181148, 1162130340, 21587 };
            public static readonly int[] ETK_TEXTPQDIF = new int[] { 1375911173, 299181148, 1162130340, 21587 };
            public static readonly int[] ETK_PQWEB = new int[] { 1375911174, 299181148, 1162130340, 21587 };


            public static readonly int[] QWAVE_POWER_DISTRIBUTION = new int[] { -2134595805, 299116566, 1073788042, 646801669 };
            public static readonly int[] QWAVE_POWER_TRANSMISSION = new int[] { -2134595803, 299116566, 1073788042, 646801669 };
            public static readonly int[] QWAVE_MICRO = new int[] { -2134595801, 299116566, 1073788042, 646801669 };
            public static readonly int[] QWAVE_TWIN = new int[] { -2134595800, 299116566, 1073788042, 646801669 };
            public static readonly int[] QWAVE_PREMIUM = new int[] { -2134595799, 299116566, 1073788042, 646801669 };
            public static readonly int[] QWAVE_LIGHT = new int[] { -2134595798, 299116566, 1073788042, 646801669 };
            public static readonly int[] QWAVE_NOMAD = new int[] { -2134595797, 299116566, 1073788042, 646801669 };
            public static readonly int[] EWON_4000 = new int[] { -2134595742, 299116566, 1073788042, 646801669 };
            public static readonly int[] QUALIMETRE = new int[] { -2134595740, 299116566, 1073788042, 646801669 };

            public static readonly int[] LEM_ANALYST3Q = new int[] { -714617999, 1106164928, -2060088178, 1442206485 };
            public static readonly int[] LEM_ANALYST1Q = new int[] { 1199491899, 1226150271, -1029269073, 1686618522 };
            public static readonly int[] LEM_ANALYST2050 = new int[] { -1736913749, 1286383682, 1198329749, -536913119 };
            public static readonly int[] LEM_ANALYST2060 = new int[] { 824471970, 1226618246, 97147525, 545167941 };
            public static readonly int[] LEM_MIDGET200 = new int[] { -2075527495, 1084690676, 868139937, 578075022 };
            public static readonly int[] LEM_MBX300 = new int[] { -732459679, 1108926251, -245452377, -91898967 };
            public static readonly int[] LEM_MBX800 = new int[] { 471119226, 1207679525, -446694776, 1788791246 };
            public static readonly int[] LEM_MBX601 = new int[] { 524081787, 1076899041, -723283805, -770353508 };
            public static readonly int[] LEM_MBX602 = new int[] { 1242920790, 1115373898, 1985295001, 133682446 };
            public static readonly int[] LEM_MBX603 = new int[] { -139171973, 1169535607, -1285574998, -1867300461 };
            public static readonly int[] LEM_MBX686 = new int[] { 1073758822, 1234282872, -842934626, -178581645 };

            public static readonly int[] LEM_PERMA701 = new int[] { -1693581923, 1100862697, -826208070, -1819291674 };
            public static readonly int[] LEM_PERMA702 = new int[] { 2136826540, 1074765739, -202368331, -1430970476 };
            public static readonly int[] LEM_PERMA705 = new int[] { -664802660, 1173034197, 970989443, -668268173 };
            public static readonly int[] LEM_PERMA706 = new int[] { 383171580, 1290799962, -1555509375, 1342135824 };

            public static readonly int[] LEM_QWAVEMICRO = new int[] { -533197230, 1134608901, -76090209, 929003222 };
            public static readonly int[] LEM_QWAVENOMAD = new int[] { 375329885, 1167167683, -1322018155, -1950362623 };
            public static readonly int[] LEM_QWAVELIGHT = new int[] { 1368968889, 1134316366, -1943945055, -1670759018 };
            public static readonly int[] LEM_QWAVETWIN = new int[] { 1738811949, 1109571633, -36348288, 1178263019 };
            public static readonly int[] LEM_QWAVEPOWER_DISTRIBUTION = new int[] { 604094280, 1189911986, -312615252, 1323640286 };
            public static readonly int[] LEM_QWAVEPREMIUM = new int[] { 1801493033, 1293699684, -271916122, -1604912492 };
            public static readonly int[] LEM_QWAVEPOWER_TRANSPORT = new int[] { -733860117, 1269412301, 341690535, 403043357 };

            public static readonly int[] LEM_TOPASLT = new int[] { -1673115590, 1298551838, 1140396188, -1976238933 };
            public static readonly int[] LEM_TOPAS1000 = new int[] { 1167820308, 1224435492, 1240585397, -178123539 };
            public static readonly int[] LEM_TOPAS1019 = new int[] { 2064728203, 1081908524, 1149871492, -119793662 };
            public static readonly int[] LEM_TOPAS1020 = new int[] { -773916803, 1213110543, -1829280095, 1269198865 };
            public static readonly int[] LEM_TOPAS1040 = new int[] { -741597726, 1265528427, -703557459, -1567662248 };

            public static readonly int[] LEM_BEN5000 = new int[] { -1492241743, 1162030874, -1535605594, -1154171211 };
            public static readonly int[] LEM_BEN6000 = new int[] { 94683573, 1206281857, -1584569185, 854383397 };
            public static readonly int[] LEM_EWAVE = new int[] { -462847531, 1210216589, -1224889705, -231064585 };
            public static readonly int[] LEM_EWON4000 = new int[] { -725579428, 1233255752, 1889434777, 117116632 };

            public static readonly int[] WPT_5510 = new int[] { 1965584862, 1296303491, -87707991, -1404829220 };
            public static readonly int[] WPT_5520 = new int[] { 192074377, 1085830725, -826052972, 936188751 };
            public static readonly int[] WPT_5530T = new int[] { -1886852450, 1164513287, 1869957035, -316462551 };
            public static readonly int[] WPT_5560 = new int[] { 1608106239, 1102398514, 848993946, 99626170 };
            public static readonly int[] WPT_5590 = new int[] { 677500362, 1246831532, -1924554587, -584704602 };

            public static readonly int[] ETK_NODECENTER = new int[] { -986807200, 1327126708, -899061372, -241176769 };
            public static readonly int[] WPT_DRANVIEW = new int[] { 148470433, 299243289, 1162130340, 21587 };
            //ADVANTECH
            public static readonly int[] ADVANTECH_ADAM5017 = new int[] { 793126460, 1192727212, 396757130, 301396861 };
            public static readonly int[] ADVANTECH_ADAM5018 = new int[] { -869453241, 1303838309, 173016706, -1306847965 };
            public static readonly int[] ADVANTECH_ADAM5080 = new int[] { 1815590460, 1267066736, 960967357, 1184426966 };
            public static readonly int[] ADVANTECH_ADAM5052 = new int[] { -383377922, 1206074692, 154875564, -628315521 };
            public static readonly int[] ADVANTECH_ADAM4050 = new int[] { -1844312467, 1199499877, -1595632193, -836408058 };
            public static readonly int[] ADVANTECH_ADAM4053 = new int[] { -601245633, 1291042494, -603915341, -647142813 };
            public static readonly int[] ADVANTECH_ADAM4080 = new int[] { 1694253766, 1177762960, 1613553561, 1917526360 };
            public static readonly int[] ADVANTECH_ADAM5050 = new int[] { -917462301, 1141668405, -161259386, 421893905 };
            public static readonly int[] ADVANTECH_ADAM5051 = new int[] { -923196620, 1213638299, 619467698, -700984975 };

            //Elcom
            public static readonly int[] ELCOM_BK550 = new int[] { -197653920, 299265821, 536916892, 994382048 };
        }

        /// <summary>
        /// Instrument-type identifiers, kept in the same four-int form as the other tables.
        /// </summary>
        public static class InstrumentTypeID
        {
            public static readonly int[] SCOPE = new int[] { -424339659, 298841927, -2147448419, -1552929081 };
            public static readonly int[] FR = new int[] { -424339658, 298841927, -2147448419, -1552929081 };
            public static readonly int[] PQM = new int[] { -424339657, 298841927, -2147448419, -1552929081 };
            public static readonly int[] VR = new int[] { -424339656, 298841927, -2147448419, -1552929081 };
            public static readonly int[] SA = new int[] { -963581839, 298841941, -2147448419, -1552929081 };
        }

        /// <summary>
        /// Quantity types passed to DataSourceAddChannelDefn3 through Channel.QuantityType.
        /// </summary>
        public static class QuantityTypeID
        {
            /// <summary>
            /// Used for oscillogram channels, both in GetPQChannels with inst true and in
            /// GetOscChannel.
            /// </summary>
            public static readonly int[] WAVEFORM = new int[] { 1744220032, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Default of Channel.QuantityType, so every periodic-archive channel from GetChannels
            /// carries it.
            /// </summary>
            public static readonly int[] VALUELOG = new int[] { 1744220034, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Used for event-trend channels, where GetPQChannels runs with inst false.
            /// </summary>
            public static readonly int[] PHASOR = new int[] { 1744220033, 298841939, -2147448419, -1552929081 };
            public static readonly int[] RESPONSE = new int[] { 1744220037, 298841939, -2147448419, -1552929081 };
            public static readonly int[] FLASH = new int[] { 1744220035, 298841939, -2147448419, -1552929081 };
            public static readonly int[] HISTOGRAM = new int[] { 1744220039, 298841939, -2147448419, -1552929081 };
            public static readonly int[] HISTOGRAM3D = new int[] { 1744220040, 298841939, -2147448419, -1552929081 };
            public static readonly int[] CPF = new int[] { 1744220041, 298841939, -2147448419, -1552929081 };
            public static readonly int[] XY = new int[] { 1744220042, 298841939, -2147448419, -1552929081 };
            public static readonly int[] MAGDUR = new int[] { 1744220043, 298841939, -2147448419, -1552929081 };
            public static readonly int[] XYZ = new int[] { 1744220044, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Used for the three PQ event channels, whose series are time, magnitude and duration.
            /// </summary>
            public static readonly int[] MAGDURTIME = new int[] { 1744220045, 298841939, -2147448419, -1552929081 };
            public static readonly int[] MAGDURCOUNT = new int[] { 1744220046, 298841939, -2147448419, -1552929081 };
        }

        /// <summary>
        /// Disturbance categories, kept in the same four-int form as the other tables.
        /// </summary>
        public static class DisturbanceCategoryID
        {
            public static readonly int[] NONE = new int[] { 1744220047, 298841939, -2147448419, -1552929081 };

            public static readonly int[] TRANSIENT = new int[] { 1744220048, 298841939, -2147448419, -1552929081 };
            public static readonly int[] TRANSIENT_IMPULSIVE = new int[] { -581505184, 299007709, 1610615475, -1814984297 };
            public static readonly int[] TRANSIENT_IMPULSIVE_NANO = new int[] { -581505183, 299007709, 1610615475, -1814984297 };
            public static readonly int[] TRANSIENT_IMPULSIVE_MICRO = new int[] { -581505181, 299007709, 1610615475, -1814984297 };
            public static readonly int[] TRANSIENT_IMPULSIVE_MILLI = new int[] { -581505180, 299007709, 1610615475, -1814984297 };

            public static readonly int[] TRANSIENT_OSCILLATORY = new int[] { -581505179, 299007709, 1610615475, -1814984297 };
            public static readonly int[] TRANSIENT_OSCILLATORY_LOWFREQ = new int[] { -581505178, 299007709, 1610615475, -1814984297 };
            public static readonly int[] TRANSIENT_OSCILLATORY_MEDFREQ = new int[] { -581505177, 299007709, 1610615475, -1814984297 };
            public static readonly int[] TRANSIENT_OSCILLATORY_HIGHFREQ = new int[] { -581505176, 299007709, 1610615475, -1814984297 };

            public static readonly int[] SHORTDUR = new int[] { 1744220049, 298841939, -2147448419, -1552929081 };
            public static readonly int[] SHORTDUR_INSTANT = new int[] { -581505175, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_INSTANT_SAG = new int[] { -581505174, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_INSTANT_SWELL = new int[] { -581505173, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_MOMENT = new int[] { -581505172, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_MOMENT_INTERRUPT = new int[] { -581505171, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_MOMENT_SAG = new int[] { -581505170, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_MOMENT_SWELL = new int[] { -581505169, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_TEMP = new int[] { -581505168, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_TEMP_INTERRUPT = new int[] { -581505167, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_TEMP_SAG = new int[] { -581505166, 299007709, 1610615475, -1814984297 };
            public static readonly int[] SHORTDUR_TEMP_SWELL = new int[] { -581505165, 299007709, 1610615475, -1814984297 };

            public static readonly int[] LONGDUR = new int[] { 1744220050, 298841939, -2147448419, -1552929081 };
            public static readonly int[] LONGDUR_INTERRUPT = new int[] { -581505164, 299007709, 1610615475, -1814984297 };
            public static readonly int[] LONGDUR_SAG = new int[] { -581505163, 299007709, 1610615475, -1814984297 };
            public static readonly int[] LONGDUR_SWELL = new int[] { -581505162, 299007709, 1610615475, -1814984297 };

            public static readonly int[] IMBALANCE = new int[] { -581505161, 299007709, 1610615475, -1814984297 };
            public static readonly int[] POWERFREQVARIATION = new int[] { -581505154, 299007709, 1610615475, -1814984297 };
            public static readonly int[] VOLTAGEFLUCTUATION = new int[] { 1744220051, 298841939, -2147448419, -1552929081 };

            public static readonly int[] WAVEDISTORT = new int[] { 1744220052, 298841939, -2147448419, -1552929081 };
            public static readonly int[] WAVEDISTORT_DCOFFSET = new int[] { -581505160, 299007709, 1610615475, -1814984297 };
            public static readonly int[] WAVEDISTORT_HARMONIC = new int[] { -581505159, 299007709, 1610615475, -1814984297 };
            public static readonly int[] WAVEDISTORT_INTERHARMONIC = new int[] { -581505158, 299007709, 1610615475, -1814984297 };

            public static readonly int[] WAVEDISTORT_NOTCHING = new int[] { 1744220053, 298841939, -2147448419, -1552929081 };
            public static readonly int[] WAVEDISTORT_NOISE = new int[] { 1744220054, 298841939, -2147448419, -1552929081 };
        }

        /// <summary>
        /// Value types passed as Series.ValueType and sent through ToGuid when series are defined.
        /// </summary>
        public static class ValueTypeID
        {
            /// <summary>
            /// Default value type, and the one given to value series before any marker in the name
            /// changes it.
            /// </summary>
            public static readonly int[] VAL = new int[] { 1744220055, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Value type of every time series; those series are SECONDS with null data and are
            /// filled from the observation's time axis.
            /// </summary>
            public static readonly int[] TIME = new int[] { -963581854, 298841941, -2147448419, -1552929081 };
            /// <summary>
            /// Set by GetPQDifParams when the translated min marker is found in the name.
            /// </summary>
            public static readonly int[] MIN = new int[] { 1744220056, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Set by GetPQDifParams when the translated max marker is found in the name.
            /// </summary>
            public static readonly int[] MAX = new int[] { 1744220057, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Set for avg markers, harmonic names with an order suffix, and symmetrical
            /// components.
            /// </summary>
            public static readonly int[] AVG = new int[] { 1744220058, 298841939, -2147448419, -1552929081 };
            public static readonly int[] INST = new int[] { 1744220059, 298841939, -2147448419, -1552929081 };

            public static readonly int[] PHASEANGLE = new int[] { 1031303069, 298841966, -2147448419, -1552929081 };
            public static readonly int[] PHASEANGLE_MIN = new int[] { -596237504, 298990678, 1610630318, 673593864 };
            public static readonly int[] PHASEANGLE_MAX = new int[] { -596237503, 298990678, 1610630318, 673593864 };
            public static readonly int[] PHASEANGLE_AVG = new int[] { -596237502, 298990678, 1610630318, 673593864 };

            public static readonly int[] AREA = new int[] { -947757856, 299076302, 1342189497, 1293888474 };
            public static readonly int[] LATITUDE = new int[] { -963581852, 298841941, -2147448419, -1552929081 };
            /// <summary>
            /// Third series of each PQ event channel, holding the event length in seconds.
            /// </summary>
            public static readonly int[] DURATION = new int[] { -963581853, 298841941, -2147448419, -1552929081 };
            public static readonly int[] LONGITUDE = new int[] { -963581851, 298841941, -2147448419, -1552929081 };
            public static readonly int[] POLARITY = new int[] { -963581850, 298841941, -2147448419, -1552929081 };
            public static readonly int[] ELLIPSE = new int[] { -963581849, 298841941, -2147448419, -1552929081 };
            public static readonly int[] BINID = new int[] { -963581847, 298841941, -2147448419, -1552929081 };
            public static readonly int[] BINHIGH = new int[] { -963581846, 298841941, -2147448419, -1552929081 };
            public static readonly int[] BINLOW = new int[] { -963581845, 298841941, -2147448419, -1552929081 };
            public static readonly int[] XBINHIGH = new int[] { -963581844, 298841941, -2147448419, -1552929081 };
            public static readonly int[] XBINLOW = new int[] { -963581843, 298841941, -2147448419, -1552929081 };
            public static readonly int[] YBINHIGH = new int[] { -963581842, 298841941, -2147448419, -1552929081 };
            public static readonly int[] YBINLOW = new int[] { -963581841, 298841941, -2147448419, -1552929081 };

            /// <summary>
            /// Value type of the frequency and HDO counters that are not totals.
            /// </summary>
            public static readonly int[] COUNT = new int[] { -963581840, 298841941, -2147448419, -1552929081 };
            public static readonly int[] TRANSITION = new int[] { 1399439968, 299025223, 268451730, -1316738229 };
            public static readonly int[] PROB = new int[] { 1734593649, 299112406, 536878239, 599253112 };
            public static readonly int[] INTERVAL = new int[] { 1927817792, 299185004, 1162130340, 21587 };
            public static readonly int[] STATUS = new int[] { -1205117822, 299193799, 1162130340, 21587 };

            public static readonly int[] P1 = new int[] { 1744220060, 298841939, -2147448419, -1552929081 };
            public static readonly int[] P5 = new int[] { 1744220061, 298841939, -2147448419, -1552929081 };
            public static readonly int[] P10 = new int[] { 1744220062, 298841939, -2147448419, -1552929081 };
            /// <summary>
            /// Formerly 90
            /// </summary>
            public static readonly int[] P90 = new int[] { 1744220063, 298841939, -2147448419, -1552929081 };
            public static readonly int[] P95 = new int[] { -963581856, 298841941, -2147448419, -1552929081 };
            public static readonly int[] P99 = new int[] { -963581855, 298841941, -2147448419, -1552929081 };


            public static readonly int[] FREQUENCY = new int[] { -963581848, 298841941, -2147448419, -1552929081 };
            /// <summary>
            /// Value type of fTotalC and of HDO counters whose user name contains Total.
            /// </summary>
            public static readonly int[] COUNT_TOTAL = new int[] { 1393343576, 1273804717, -2137708614, 351892611 };
        }

        /// <summary>
        /// Characteristic identifiers passed as Series.QuantityCharacteristic. GetPQDifParams picks
        /// them from the unit, the attribute group and the user name, and RMS is the default when
        /// nothing else applies.
        /// </summary>
        public static class QuantityCharacteristicID
        {
            public static readonly int[] NONE = new int[] { -1498211617, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Used for waveform, time and PQ event series, and for the time series that starts
            /// each channel in GetChannels.
            /// </summary>
            public static readonly int[] INSTANTANEOUS = new int[] { -1498211619, 298955857, 1610618798, 673593864 };
            public static readonly int[] SPECTRA = new int[] { -1498211607, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Forced by GetPQDifParams for the Extreme user name, after all other choices.
            /// </summary>
            public static readonly int[] PEAK = new int[] { -1498211614, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Default characteristic of Series and of GetPQDifParams, and used by event-trend
            /// channels.
            /// </summary>
            public static readonly int[] RMS = new int[] { -1498211611, 298955857, 1610618798, 673593864 };
            public static readonly int[] HRMS = new int[] { -1498211620, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Chosen for the f group.
            /// </summary>
            public static readonly int[] FREQUENCY = new int[] { 133130415, 299016181, 1610615731, -2089700600 };
            /// <summary>
            /// Chosen for THDU and THDI groups unless the user name starts with THD-R.
            /// </summary>
            public static readonly int[] TOTAL_THD = new int[] {-1498211604, 298955857, 1610618798, 673593864};
            public static readonly int[] EVEN_THD = new int[] { -1498211628, 298955857, 1610618798, 673593864 };
            public static readonly int[] ODD_THD = new int[] { -1498211616, 298955857, 1610618798, 673593864 };
            public static readonly int[] CREST_FACTOR = new int[] { -1498211630, 298955857, 1610618798, 673593864 };
            public static readonly int[] FORM_FACTOR = new int[] { -1498211621, 298955857, 1610618798, 673593864 };
            public static readonly int[] ARITH_SUM = new int[] { -1498211632, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Chosen for symmetrical components whose name ends in 0 when the subgroup is not
            /// Zero, Positive or Negative.
            /// </summary>
            public static readonly int[] S0S1 = new int[] {-1498211609, 298955857, 1610618798, 673593864};
            /// <summary>
            /// Fallback for symmetrical components not matched by subgroup or by a trailing 0.
            /// </summary>
            public static readonly int[] S2S1 = new int[] {-1498211608, 298955857, 1610618798, 673593864};
            /// <summary>
            /// Chosen for symmetrical components in the Positive subgroup.
            /// </summary>
            public static readonly int[] SPOS = new int[] {-1498211606, 298955857, 1610618798, 673593864};
            /// <summary>
            /// Chosen for symmetrical components in the Negative subgroup.
            /// </summary>
            public static readonly int[] SNEG = new int[] {-686142575, 299121810, 536882335, 599253112};
            /// <summary>
            /// Chosen for symmetrical components in the Zero subgroup.
            /// </summary>
            public static readonly int[] SZERO = new int[] {-686142574, 299121810, 536882335, 599253112};
            public static readonly int[] AVG_IMBAL = new int[] { -1498211631, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Chosen for THDU and THDI names that start with THD-R.
            /// </summary>
            public static readonly int[] TOTAL_THD_RMS = new int[] {-204335392, 299182757, 1162130340, 21587};
            public static readonly int[] ODD_THD_RMS = new int[] {-204335391, 299182757, 1162130340, 21587};
            public static readonly int[] EVEN_THD_RMS = new int[] {-204335390, 299182757, 1162130340, 21587};
            /// <summary>
            /// Chosen for the TIDU and TIDI groups, with voltage or current set by the group.
            /// </summary>
            public static readonly int[] TID = new int[] { -204335389, 299182757, 1162130340, 21587};
            public static readonly int[] TID_RMS = new int[] { -204335388, 299182757, 1162130340, 21587};
            public static readonly int[] IHRMS = new int[] {-204335387, 299182757, 1162130340, 21587};
            /// <summary>
            /// Harmonic groups and the plain Harmonics group when the subgroup lacks ih.
            /// </summary>
            public static readonly int[] SPECTRA_HGROUP = new int[] { 1404988328, 1163593609, 316315034, -1478655098 };
            /// <summary>
            /// Interharmonic groups and the plain Harmonics group when the subgroup contains ih.
            /// </summary>
            public static readonly int[] SPECTRA_IGROUP = new int[] { 1582424070, 1281268885, -1468231801, 237636988 };
            public static readonly int[] TIF = new int[] { -1498211605, 298955857, 1610618798, 673593864 };
            public static readonly int[] FLKR_MAG_AVG = new int[] { -1498211626, 298955857, 1610618798, 673593864 };
            public static readonly int[] FLKR_MAX_DVV = new int[] { -1498211624, 298955857, 1610618798, 673593864 };
            public static readonly int[] FLKR_FREQ_MAX = new int[] { -1498211627, 298955857, 1610618798, 673593864 };
            public static readonly int[] FLKR_MAG_MAX = new int[] { -1498211625, 298955857, 1610618798, 673593864 };
            public static readonly int[] FLKR_WGT_AVG = new int[] { -1498211622, 298955857, 1610618798, 673593864 };
            public static readonly int[] FLKR_SPECTRUM = new int[] { -1498211623, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Flicker names containing Pst.
            /// </summary>
            public static readonly int[] FLKR_PST = new int[] {1364980512, 299135434, 1162130340, 21587};
            /// <summary>
            /// Flicker names containing Plt.
            /// </summary>
            public static readonly int[] FLKR_PLT = new int[] {1364980513, 299135434, 1162130340, 21587};
            public static readonly int[] TIF_RMS = new int[] { -204335386, 299182757, 1162130340, 21587 };
            public static readonly int[] FLKR_PLTSLIDE = new int[] { 576187397, 1191773930, 801460, 1247104339 };
            public static readonly int[] FLKR_PILPF = new int[] { 1298743020, 1160863005, 997800601, 1036408403 };
            /// <summary>
            /// Flicker names that contain neither Pst nor Plt.
            /// </summary>
            public static readonly int[] FLKR_PIMAX = new int[] { 309192220, 1293313681, 1212604303, -1807300053 };
            public static readonly int[] FLKR_PIROOT = new int[] { -530205151, 1167654875, 156053651, -1232586443 };
            public static readonly int[] FLKR_PIROOTLPF = new int[] { 2098328195, 1314397415, 75100298, -1481075833 };

            public static readonly int[] IT = new int[] { -1498211618, 298955857, 1610618798, 673593864 };
            public static readonly int[] RMS_DEMAND = new int[] { 133130400, 299016181, 1610615731, -2089700600 };
            public static readonly int[] ANSI_TDF = new int[] { -2021209584, 299077907, 1342189753, 1293888474 };
            public static readonly int[] K_FACTOR = new int[] { -2021209583, 299077907, 1342189753, 1293888474 };
            public static readonly int[] TDD = new int[] {-204335385, 299182757, 1162130340, 21587};
            public static readonly int[] RMS_PEAK_DEMAND = new int[] { 1927817796, 299185004, 1162130340, 21587 };

            /// <summary>
            /// Chosen for the P group.
            /// </summary>
            public static readonly int[] P = new int[] { -1498211615, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Chosen for the Q group.
            /// </summary>
            public static readonly int[] Q = new int[] { -1498211612, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Chosen for the S group.
            /// </summary>
            public static readonly int[] S = new int[] { -1498211610, 298955857, 1610618798, 673593864 };
            /// <summary>
            /// Chosen for the PF group, which also sets the quantity to power.
            /// </summary>
            public static readonly int[] PF = new int[] { -1498211613, 298955857, 1610618798, 673593864 };
            public static readonly int[] DF = new int[] { -1498211629, 298955857, 1610618798, 673593864 };
            public static readonly int[] P_DEMAND = new int[] { 133130401, 299016181, 1610615731, -2089700600 };
            public static readonly int[] Q_DEMAND = new int[] { 133130402, 299016181, 1610615731, -2089700600 };
            public static readonly int[] S_DEMAND = new int[] { 133130403, 299016181, 1610615731, -2089700600 };
            public static readonly int[] DF_DEMAND = new int[] { 133130404, 299016181, 1610615731, -2089700600 };
            public static readonly int[] PF_DEMAND = new int[] { 133130405, 299016181, 1610615731, -2089700600 };
            public static readonly int[] P_PRED_DEMAND = new int[] { 1731003141, 299137040, 1162130340, 21587 };
            public static readonly int[] Q_PRED_DEMAND = new int[] { 1731003142, 299137040, 1162130340, 21587 };
            public static readonly int[] S_PRED_DEMAND = new int[] { 1731003143, 299137040, 1162130340, 21587 };
            public static readonly int[] P_CO_Q_DEMAND = new int[] { 1731003146, 299137040, 1162130340, 21587 };
            public static readonly int[] P_CO_S_DEMAND = new int[] { 1731003147, 299137040, 1162130340, 21587 };
            public static readonly int[] Q_CO_P_DEMAND = new int[] { 1731003149, 299137040, 1162130340, 21587 };
            public static readonly int[] Q_CO_S_DEMAND = new int[] { 1731003150, 299137040, 1162130340, 21587 };
            public static readonly int[] DF_CO_S_DEMAND = new int[] { 133130413, 299016181, 1610615731, -2089700600 };
            public static readonly int[] PF_CO_S_DEMAND = new int[] { 133130414, 299016181, 1610615731, -2089700600 };
            public static readonly int[] PF_CO_P_DEMAND = new int[] { 1731003144, 299137040, 1162130340, 21587 };
            public static readonly int[] PF_CO_Q_DEMAND = new int[] { 1731003145, 299137040, 1162130340, 21587 };
            /// <summary>
            /// Set for any property whose unit is degrees, unless a group rule below overrides it.
            /// </summary>
            public static readonly int[] ANGLE_FUND = new int[] { 1731003151, 299137040, 1162130340, 21587 };
            /// <summary>
            /// Chosen for the Qfh and Harmonics/Qfh groups.
            /// </summary>
            public static readonly int[] Q_FUND = new int[] { 1731003152, 299137040, 1162130340, 21587 };
            public static readonly int[] PF_VECTOR = new int[] { 1731003153, 299137040, 1162130340, 21587 };
            public static readonly int[] DF_VECTOR = new int[] { 1731003154, 299137040, 1162130340, 21587 };
            public static readonly int[] S_VECTOR = new int[] { 1731003156, 299137040, 1162130340, 21587 };
            public static readonly int[] S_VECTOR_FUND = new int[] { 1731003157, 299137040, 1162130340, 21587 };
            public static readonly int[] S_FUND = new int[] { 1731003158, 299137040, 1162130340, 21587 };
            public static readonly int[] S_CO_P_DEMAND = new int[] { 1731003159, 299137040, 1162130340, 21587 };
            public static readonly int[] S_CO_Q_DEMAND = new int[] { 1731003160, 299137040, 1162130340, 21587 };
            public static readonly int[] PF_ARITH = new int[] { 473561856, 299148970, 1162130340, 21587 };
            public static readonly int[] DF_ARITH = new int[] { 473561857, 299148970, 1162130340, 21587 };
            public static readonly int[] S_ARITH = new int[] { 473561858, 299148970, 1162130340, 21587 };
            public static readonly int[] S_ARITH_FUND = new int[] { 473561859, 299148970, 1162130340, 21587 };
            public static readonly int[] S_PEAK_DEMAND = new int[] { 1927817795, 299185004, 1162130340, 21587 };
            public static readonly int[] Q_PEAK_DEMAND = new int[] { 1927817794, 299185004, 1162130340, 21587 };
            public static readonly int[] P_PEAK_DEMAND = new int[] { 1927817793, 299185004, 1162130340, 21587 };
            public static readonly int[] P_HARMONIC = new int[] { -1205117824, 299193799, 1162130340, 21587 };
            public static readonly int[] P_HARMONIC_UNSIGNED = new int[] { -1205117823, 299193799, 1162130340, 21587 };
            /// <summary>
            /// Chosen for the Pfh and Harmonics/Pfh groups.
            /// </summary>
            public static readonly int[] P_FUND = new int[] { 484287605, 1121459899, 466651008, -1745200117 };
            /// <summary>
            /// Wh names that match none of the sign or letter tests.
            /// </summary>
            public static readonly int[] P_INTG = new int[] { 133130406, 299016181, 1610615731, -2089700600 };
            /// <summary>
            /// Wh names with EP and +, or without EP but containing I.
            /// </summary>
            public static readonly int[] P_INTG_POS = new int[] { 133130407, 299016181, 1610615731, -2089700600 };
            public static readonly int[] P_INTG_POS_FUND = new int[] { 1731003136, 299137040, 1162130340, 21587 };
            public static readonly int[] P_INTG_NEG = new int[] { 133130408, 299016181, 1610615731, -2089700600 };
            public static readonly int[] P_INTG_NEG_FUND = new int[] { 1731003137, 299137040, 1162130340, 21587 };
            /// <summary>
            /// varh names containing neither L nor C.
            /// </summary>
            public static readonly int[] Q_INTG = new int[] { 133130409, 299016181, 1610615731, -2089700600 };
            /// <summary>
            /// varh names containing L.
            /// </summary>
            public static readonly int[] Q_INTG_POS = new int[] { 133130410, 299016181, 1610615731, -2089700600 };
            public static readonly int[] Q_INTG_POS_FUND = new int[] { 1731003139, 299137040, 1162130340, 21587 };
            public static readonly int[] Q_INTG_NEG_FUND = new int[] { 1731003140, 299137040, 1162130340, 21587 };
            /// <summary>
            /// varh names containing C but not L.
            /// </summary>
            public static readonly int[] Q_INTG_NEG = new int[] { 133130411, 299016181, 1610615731, -2089700600 };
            /// <summary>
            /// Every property in VAh.
            /// </summary>
            public static readonly int[] S_INTG = new int[] { 133130412, 299016181, 1610615731, -2089700600 };
            public static readonly int[] S_INTG_FUND = new int[] { 1731003155, 299137040, 1162130340, 21587 };
            public static readonly int[] P_IVL_INTG = new int[] { -258430560, 299187940, 1162130340, 21587 };
            public static readonly int[] P_IVL_INTG_POS = new int[] { -258430559, 299187940, 1162130340, 21587 };
            public static readonly int[] P_IVL_INTG_POS_FUND = new int[] { -258430558, 299187940, 1162130340, 21587 };
            public static readonly int[] P_IVL_INTG_NEG = new int[] { -258430557, 299187940, 1162130340, 21587 };
            public static readonly int[] P_IVL_INTG_NEG_FUND = new int[] { -258430556, 299187940, 1162130340, 21587 };
            public static readonly int[] Q_IVL_INTG = new int[] { -258430555, 299187940, 1162130340, 21587 };
            public static readonly int[] Q_IVL_INTG_POS = new int[] { -258430554, 299187940, 1162130340, 21587 };
            public static readonly int[] Q_IVL_INTG_POS_FUND = new int[] { -258430553, 299187940, 1162130340, 21587 };
            public static readonly int[] Q_IVL_INTG_NEG_FUND = new int[] { -258430552, 299187940, 1162130340, 21587 };
            public static readonly int[] Q_IVL_INTG_NEG = new int[] { -258430551, 299187940, 1162130340, 21587 };
            public static readonly int[] S_IVL_INTG = new int[] { -258430550, 299187940, 1162130340, 21587 };
            public static readonly int[] S_IVL_INTG_FUND = new int[] { -258430549, 299187940, 1162130340, 21587 };
            public static readonly int[] DAXISFIELD = new int[] { -750273947, 299164492, -536815230, -1801424232 };
            public static readonly int[] QAXIS = new int[] { -750273948, 299164492, -536815230, -1801424232 };
            public static readonly int[] ROTATIONAL = new int[] { -750273950, 299164492, -536815230, -1801424232 };
            public static readonly int[] DAXIS = new int[] { -750273949, 299164492, -536815230, -1801424232 };
            public static readonly int[] LINEAR = new int[] { -750273951, 299164492, -536815230, -1801424232 };

            public static readonly int[] TRANSFERFUNC = new int[] { 1375911175, 299181148, 1162130340, 21587 };

            public static readonly int[] STATUS = new int[] { -1205117821, 299193799, 1162130340, 21587 };
            /// <summary>
            /// Characteristic of the fTotalC, f95C and f100C counters, which are written with unit
            /// NONE under the name Frequency Counters.
            /// </summary>
            public static readonly int[] FrequencyCounter = new int[] { 1988356209, 1244299706, 1025880492, 523513733 };
            /// <summary>
            /// Characteristic of the HDO Counters group, whose channels are named HDO1 to HDO3 or
            /// HDO.
            /// </summary>
            public static readonly int[] HDO = new int[] { -885705913, 1182782564, 818838186, -1873480409 };
        }

        /// <summary>
        /// Tags for elements added by hand to the record tree.
        /// </summary>
        public static class TagScalar
        {
            /// <summary>
            /// Tag of the scalar that AddChannelGroupID adds under a channel to hold its group
            /// number.
            /// </summary>
            public static readonly int[] ChannelGroupID = new int[] { -116530664, 1290921595, 565220770, 1734857890 };
        }

        /// <summary>
        /// Channel trigger codes; AddObservation unboxes ChannelTrigger to int and sends it as
        /// uint, so these values go to the library unchanged.
        /// </summary>
        public enum ChannelTriggerType : int
        {
            /// <summary>
            /// Default of ObservationInfo.ChannelTrigger, used by every observation except the PQ
            /// events.
            /// </summary>
            NONE = 0,
            NORMAL_TO_LO = 1,
            NORMAL_TO_LO_LO = 2,
            NORMAL_TO_HI = 3,
            NORMAL_TO_HI_HI = 4,
            LO_LO_TO_LO = 5,
            LO_LO_TO_NORMAL = 6,
            LO_LO_TO_HI = 7,
            LO_LO_TO_HI_HI = 8,
            LO_TO_LO_LO = 9,
            LO_TO_NORMAL = 10,
            LO_TO_HI = 11,
            LO_TO_HI_HI = 12,
            HI_TO_LO_LO = 13,
            HI_TO_LO = 14,
            HI_TO_NORMAL = 15,
            HI_TO_HI_HI = 16,
            HI_HI_TO_LO_LO = 17,
            HI_HI_TO_LO = 18,
            HI_HI_TO_NORMAL = 19,
            HI_HI_TO_HI = 20,
            DB_LO = 21,
            DB_HI = 22,
            PERIODIC = 23,
            MANUAL = 24,
            INT_CROSS_TRIG = 25,
            EXT_CROSS_TRIG = 26,
            MODULE = 27,
            RATE = 28,
        }

        /// <summary>
        /// Compression algorithm codes, cast to byte when CreateContainer sets the library
        /// property.
        /// </summary>
        public enum CompressAlgorithm : int
        {
            NONE = 0,
            /// <summary>
            /// The algorithm every export uses.
            /// </summary>
            ZLIB = 1,
            PKZIPCL = 64,
        }

        /// <summary>
        /// Compression style codes, also cast to byte; RECORDLEVEL is 2 and TOTALFILE is 1, so the
        /// declaration order does not follow the values.
        /// </summary>
        public enum CompressStyle : int
        {
            NONE = 0,
            RECORDLEVEL = 2,
            TOTALFILE = 1,
        }

        public enum DefaultDisplay : int
        {
            DONTCARE = 0,
            MAG = 1,
            ANG = 2,
            REAL = 3,
            IMAG = 4,
            RX = 5,
        }

        /// <summary>
        /// Element kinds for ElementCreate; only SCALAR is used, for the channel group tag.
        /// </summary>
        public enum ElementType : int
        {
            COLLECTION = 1,
            SCALAR = 2,
            VECTOR = 3,
        }

        /// <summary>
        /// Phase codes sent as int in channel definitions. Code computes with them: AN + i1 and
        /// GENERAL_1 + i1 in GetPQDifParams, phase - 1 as a wave index, and (Phase)i for loop
        /// counters. So AN to NG and GENERAL_1 to GENERAL_16 must stay consecutive.
        /// </summary>
        public enum Phase : int
        {
            NONE = 0,
            AN = 1,
            BN = 2,
            CN = 3,
            /// <summary>
            /// GetPQChannels reaches NG as (Phase)4 for the uN and iN channels, and
            /// AddDataToChannelsPQ reads wave index 3 for it.
            /// </summary>
            NG = 4,
            AB = 5,
            BC = 6,
            CA = 7,
            RES = 8,
            NET = 9,
            /// <summary>
            /// PQ event rows with phase 4 or more and names starting with 3 or ∑ map here.
            /// </summary>
            TOTAL = 13,
            LN_AVE = 14,
            LL_AVE = 15,
            WORST = 16,
            PLUS = 17,
            MINUS = 18,
            /// <summary>
            /// SimonPQ array properties count from here, so i1 = 15 reaches GENERAL_16.
            /// </summary>
            GENERAL_1 = 19,
            GENERAL_2 = 20,
            GENERAL_3 = 21,
            GENERAL_4 = 22,
            GENERAL_5 = 23,
            GENERAL_6 = 24,
            GENERAL_7 = 25,
            GENERAL_8 = 26,
            GENERAL_9 = 27,
            GENERAL_10 = 28,
            GENERAL_11 = 29,
            GENERAL_12 = 30,
            GENERAL_13 = 31,
            GENERAL_14 = 32,
            GENERAL_15 = 33,
            GENERAL_16 = 34,
        }

        public enum PhysicalConnection : int
        {
            D_SNGLE_PHASE = 1,
            D_2ELEMENT_DELTA = 2,
            D_2_5ELEMENT_WYE = 3,
            D_3ELMENT_WYE = 4,
            D_3ELEMENT_DELTA = 5,
            D_SPLT_PHASE = 6,
            D_2ELEMENT_2PHASE = 7,
        }

        public enum PreferedUnit : int
        {
            ENG = 1,
            PCT = 2,
            PU = 3,
        }

        public enum Prefix : int
        {
            DONTCARE = 0,
            FEMTO = 1,
            PICO = 2,
            NANO = 3,
            MICRO = 4,
            MILLI = 5,
            NONE = 6,
            KILO = 7,
            MEGA = 8,
            TERA = 10,
            GIGA = 9,
        }

        /// <summary>
        /// Measured-quantity codes sent as int in channel definitions; QuantityUnitFromString sets
        /// most of them, and NONE makes GetPQDifParams fall back on the name.
        /// </summary>
        public enum QuantityMeasured : int
        {
            NONE = 0,
            VOLTAGE = 1,
            CURRENT = 2,
            POWER = 3,
            ENERGY = 4,
            TEMPERATURE = 5,
            PRESSURE = 6,
            CHARGE = 7,
            EFIELD = 8,
            MFIELD = 9,
            VELOCITY = 10,
            BEARING = 11,
            FORCE = 12,
            TORQUE = 13,
            POSITION = 14,
            FLUXLINKAGE = 15,
            FLUXDENSITY = 16,
            STATUS = 17,
        }

        /// <summary>
        /// Unit codes sent as int in series definitions. SECONDS marks time series in
        /// AddObservation, and VOLTS and AMPS are the series that AddDataToChannelsPQ fills.
        /// </summary>
        public enum QuantityUnits : int
        {
            NONE = 0,
            /// <summary>
            /// AddObservation only treats a SECONDS series with null data as a time axis; SECONDS
            /// series with data are written as values.
            /// </summary>
            SECONDS = 2,
            TIMESTAMP = 1,
            CYCLES = 3,
            VOLTS = 6,
            AMPS = 7,
            VA = 8,
            WATTS = 9,
            VARS = 10,
            OHMS = 11,
            SIEMENS = 12,
            VOLTSPERAMP = 13,
            JOULES = 14,
            HERTZ = 15,
            CELCIUS = 16,
            DEGREES = 17,
            DB = 18,
            PERCENT = 19,
            /// <summary>
            /// Unit of the PQ event magnitude, stored as MinMaxProc / 100 with NomU as base.
            /// </summary>
            PERUNIT = 20,
            SAMPLES = 21,
            VARHOURS = 22,
            WATTHOURS = 23,
            VAHOURS = 24,
            MPS = 25,
            MPH = 26,
            BARS = 27,
            PASCALS = 28,
            NEWTONS = 29,
            NEWTONMETERS = 30,
            RPM = 31,
            RADPERSEC = 32,
            METERS = 33,
            WEBERTURNS = 34,
            TESLAS = 35,
            WEBERS = 36,
            VOLTSPERVOLT = 37,
            AMPSPERAMP = 38,
            AMPSPERVOLT = 39,
        }

        /// <summary>
        /// Series methods sent as int when series are defined; every Series uses VALUES by default.
        /// </summary>
        public enum SeriesMethod : int
        {
            VALUES = 1,
            SCALED = 2,
            INCREMENT = 4,
        }

        public enum TransformerType : int
        {
            CT = 2,
            PT = 1,
        }

        /// <summary>
        /// Trigger methods for observations: PQ oscillograms, events and universal oscillograms use
        /// CHANNEL, and the other archives use PERIODIC.
        /// </summary>
        public enum TriggerMethod : int
        {
            NONE = 0,
            CHANNEL = 1,
            PERIODIC = 2,
            EXTERNAL = 3,
            PERIODIC_STATS = 4,
        }

        public enum TriggerType : int
        {
            NONE = 0,
            LOW = 1,
            HIGH = 2,
            RATE = 4,
            SHAPE = 8,
            OTHER = 16,
        }
    }
}
