/*
 * Declares native entry points for records, vectors, collections, settings and flat files, along
 * with C runtime, Win32 and COM functions, and adds small managed helpers that work on native
 * objects through raw pointers. Most helpers read or write a field at a fixed byte offset of a
 * native object, and several read a stored pointer as a 32-bit int, so those layouts assume
 * four-byte pointers. Type helpers map managed values to numeric type codes (GetPhysicalType,
 * TryConvertScalarValue), and the WriteVector methods copy a managed array into the buffer that
 * GetVectorBuffer returns for a vector. Memory from malloc in CopyArrayToNative goes back to the
 * caller, while AnsiToWide frees its own scratch buffer before returning.
 */
using System.Runtime.InteropServices;
using System;
using System.Security;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// ThisCall passes the first pointer as the native this pointer, so p0 is the object to act on
    /// and its storage belongs to the caller; every ThisCall import in this class follows that
    /// rule. SetLastError makes the marshaller save the thread's last Win32 error after the call,
    /// where Marshal.GetLastWin32Error can read it.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.ad* ConstructString(std.ad* p0);

    /// <summary>
    /// Overload that also takes a null-terminated sbyte* text in p1, the same text form that
    /// AssignString accepts and CStr returns.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.ad* ConstructString(std.ad* p0, sbyte* p1);

    /// <summary>
    /// Copy form: p1 points to a second object of the same std.ad type as p0.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.ad* ConstructString(std.ad* p0, std.ad* p1);

    /// <summary>
    /// Takes an object that one of the ConstructString overloads was given. Nothing in this class
    /// tracks which objects are live, so each construction must be matched by exactly one call here
    /// from the caller.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static void DestroyString(std.ad* p0);

    /// <summary>
    /// SetFlatFileName calls this with the std.ad object that sits 32 bytes into a flat-file
    /// object.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.ad* AssignString(std.ad* p0, sbyte* p1);

    /// <summary>
    /// GetLogicErrorMessage, GetRuntimeErrorMessage, GetFlatFileName and AnsiToWide all read text
    /// through the pointer returned here. The pointer leads into memory reached from p0, so a
    /// caller should not use it after p0 has been destroyed.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static sbyte* CStr(std.ad* p0);

    /// <summary>
    /// MarshalAs I1 reads the native result as a single byte, the size of a C++ bool, instead of
    /// the four-byte default used for bool marshalling. Every bool return and bool parameter marked
    /// I1 in this class follows the same rule.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool IsStringEmpty(std.ad* p0);

    /// <summary>
    /// Wide-character counterpart of ConstructString: the std.aq objects take char* text, which is
    /// two bytes per unit in .NET, instead of sbyte*.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.aq* ConstructWideString(std.aq* p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.aq* ConstructWideString(std.aq* p0, char* p1);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static void DestroyWideString(std.aq* p0);

    /// <summary>
    /// Copy-assignment form that takes a second std.aq object; the char* overload further down is
    /// the one AnsiToWide uses.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static std.aq* AssignWideString(std.aq* p0, std.aq* p1);

    /// <summary>
    /// Returns the wide text of p0 as char*, the counterpart of CStr for std.aq objects.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static char* WideCStr(std.aq* p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern unsafe static NativeAssignerB* AssignNativeAssignerB(NativeAssignerB* p0, NativeAssignerB* p1);

    /// <summary>
    /// StdCall is the Win32 API convention, in which the callee removes its own arguments from the
    /// stack. The void* result is handed back to the caller exactly as the native function returns
    /// it.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern unsafe static void* LocalFree(void* p0);

    /// <summary>
    /// This import and the ones after it that carry no DllImport are bound through MethodImpl
    /// Unmanaged. PreserveSig keeps the native signature exactly as declared, so a returned status
    /// comes back as a plain value and is never turned into an exception.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool VectorGetEvent(CPQDIF_E_Vector* p0, int* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool VectorGetFirst(CPQDIF_E_Vector* p0, int p1);

    /// <summary>
    /// p2 receives the value the native call reads. TryConvertScalarValue fills the same PQDIFValue
    /// layout from the managed side, starting at its first byte.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool VectorGetFirstScalar(CPQDIF_E_Vector* p0, int p1, PQDIFValue* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void VectorGetFirstScalarReal(CPQDIF_E_Vector* p0, double* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool VectorGetFirstText(CPQDIF_E_Vector* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static byte* GetVectorBuffer(CPQDIF_E_Vector* p0);

    /// <summary>
    /// p3 is an out count written by the native side; p4 is sent as one byte because of its I1
    /// marshalling.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static double* ObservationAllocateValues(CPQDIF_R_Observation* p0, int p1, int p2, int* p3, [MarshalAs(UnmanagedType.I1)] bool p4);

    /// <summary>
    /// Results come back through the two ts pointers and the std.ad object in p3, all in storage
    /// the caller supplies; the bool reports success.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetClockTime(CPQDIF_R_Observation* p0, ts* p1, ts* p2, std.ad* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ObservationGetIndex(CPQDIF_R_Observation* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ObservationGetNumValues(CPQDIF_R_Observation* p0, int p1);

    /// <summary>
    /// Overloads of ObservationGetScalar differ only in parameter types. A call site therefore
    /// chooses the overload purely by the pointer and integer types of its arguments.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetScalar(CPQDIF_R_Observation* p0, int p1, std.ad* p2, uint* p3, _GUID* p4, uint* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetScalar(CPQDIF_R_Observation* p0, int p1, int p2, uint* p3, _GUID* p4, _GUID* p5);

    /// <summary>
    /// p2 is a pointer to a pointer, so the native side can write the address of a vector into
    /// caller storage instead of copying the vector itself.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetSeriesFirstTime(CPQDIF_R_Observation* p0, uint* p1, CPQDIF_E_Vector** p2, ts* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetValue(CPQDIF_R_Observation* p0, int p1, int p2, double* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetValue(CPQDIF_R_Observation* p0, int p1, int p2, double* p3, double* p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetValues(CPQDIF_R_Observation* p0, int p1, int p2, double* p3);

    /// <summary>
    /// The returned vector pointer can be passed to GetVectorArray to read its values, or to
    /// GetVectorBuffer and the WriteVector helpers to fill it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static CPQDIF_E_Vector* ObservationGetVector(CPQDIF_R_Observation* p0, int p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ObservationGetVectorCount(CPQDIF_R_Observation* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationSetValue(CPQDIF_R_Observation* p0, int p1, int p2, double p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationSetValue(CPQDIF_R_Observation* p0, int p1, int p2, double p3, double p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ObservationAddVector(CPQDIF_R_Observation* p0, int p1, CPQDIF_E_Vector* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ObservationAppendValue(CPQDIF_R_Observation* p0, int p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetScalar(CPQDIF_R_Observation* p0, _GUID* p1, int* p2, PQDIFValue* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetScalar(CPQDIF_R_Observation* p0, int p1, _GUID* p2, int* p3, PQDIFValue* p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetScalar(CPQDIF_R_Observation* p0, int p1, int p2, _GUID* p3, int* p4, PQDIFValue* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool ObservationGetUsageValue(CPQDIF_R_Observation* p0, int p1, int* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static CPQDIF_E_Collection* ObservationGetSeries(CPQDIF_R_Observation* p0, int p1);

    /// <summary>
    /// Four of the outputs are written through ts and bool pointers in caller storage. The
    /// unmarshalled bool* parameters point straight at managed bool storage, which is one byte per
    /// value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsGetSettings(CPQDIF_R_Settings* p0, ts* p1, ts* p2, ts* p3, bool* p4, bool* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsGetChannelClockAcceptMethod(CPQDIF_R_Settings* p0, uint* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int SettingsGetChannelCount(CPQDIF_R_Settings* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsGetChannelId(CPQDIF_R_Settings* p0, int p1, uint* p2);

    /// <summary>
    /// Range results arrive through p2 to p4, and p5 is the vector to fill, which the caller
    /// supplies.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsGetChannelRange(CPQDIF_R_Settings* p0, int p1, uint* p2, double* p3, double* p4, CPQDIF_E_Vector* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsGetChannelScaleFactors(CPQDIF_R_Settings* p0, int p1, double* p2, double* p3, double* p4, bool* p5, CPQDIF_E_Vector* p6, CPQDIF_E_Vector* p7);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsDeleteChannel(CPQDIF_R_Settings* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int SettingsAddChannel(CPQDIF_R_Settings* p0, uint p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int SettingsAddChannel(CPQDIF_R_Settings* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsSetChannelRange(CPQDIF_R_Settings* p0, uint p1, uint p2, double p3, double p4, CPQDIF_E_Vector* p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsSetChannelScaleFactors(CPQDIF_R_Settings* p0, uint p1, double p2, double p3, double p4, [MarshalAs(UnmanagedType.I1)] bool p5, CPQDIF_E_Vector* p6, CPQDIF_E_Vector* p7);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsSetChannelClockAcceptMethod(CPQDIF_R_Settings* p0, uint p1, CPQDIF_E_Vector* p2);

    /// <summary>
    /// The _GUID in p2 is passed by value; the SetChannelValue helpers below each pass a different
    /// static field in this position.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsSetGeneral(CPQDIF_R_Settings* p0, uint p1, _GUID p2, double p3);

    /// <summary>
    /// Reads the value for channel p1 under the key p2 into *p3. The GetChannelValue helpers wrap
    /// this call, one per static field.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public extern unsafe static bool SettingsGetGeneral(CPQDIF_R_Settings* p0, uint p1, _GUID p2, double* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int CollectionGetCount(CPQDIF_E_Collection* p0);

    /// <summary>
    /// Returns an element whose GUID and type code GetElementGuid and GetElementType read at fixed
    /// offsets.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static CPQDIF_Element* CollectionGetItem(CPQDIF_E_Collection* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void CollectionPushBack(CPQDIF_E_Collection* p0, CPQDIF_Element* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void CollectionReserve(CPQDIF_E_Collection* p0, int p1);

    /// <summary>
    /// ThrowIfComFailed calls this only for negative codes, so it is reached only on COM failure
    /// results.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void _com_issue_error(int p0);

    /// <summary>
    /// Cdecl is the C runtime convention, where the caller removes the arguments from the stack;
    /// the free, malloc, memcmp, wcslen and strlen imports below use it too.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static CPQDIF_E_Scalar* CollectionFind(CPQDIF_E_Collection* p0, _GUID* p1);

    /// <summary>
    /// Takes a pointer given back by a native allocation and releases it.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void delete(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static sbyte* InfoGetNativeBytes(CPQDIF_Info* p0, _GUID* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool InfoToAscii(CPQDIF_Info* p0, int p1, std.ad* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CPQDIF_PersistController* FactoryGetPersistController(CPQDIF_Factory* p0, PF_PersistController p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CPQDIF_Element* FactoryGetElement(CPQDIF_Factory* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CPQDIFRecord* FactoryGetRecord(CPQDIF_Factory* p0, PF_Record p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CPQDIF_R_Observation* FactoryAllocateSingleValued(CPQDIF_Factory* p0, CPQDIFRecord* p1, CPQDIFRecord* p2, CPQDIFRecord* p3);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void free(void* p0);

    /// <summary>
    /// All thirteen text arguments are null-terminated sbyte* strings, each owned by the caller.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ContainerConnectDataSourceFromValues(CPQDIF_R_Container* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5, sbyte* p6, sbyte* p7, sbyte* p8, sbyte* p9, sbyte* p10, sbyte* p11, sbyte* p12, sbyte* p13);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int ControllerCreateSourceWithIds(CPQDIF_PersistController* p0, int p1, _GUID* p2, _GUID* p3, _GUID* p4, sbyte* p5, sbyte* p6, sbyte* p7, sbyte* p8, sbyte* p9, sbyte* p10);

    /// <summary>
    /// The two bool flags are sent as single bytes because of their I1 marshalling; the three ts
    /// arguments are passed by pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int ControllerCreateSource(CPQDIF_PersistController* p0, int p1, ts* p2, ts* p3, ts* p4, [MarshalAs(UnmanagedType.I1)] bool p5, [MarshalAs(UnmanagedType.I1)] bool p6);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int ControllerCreateSource(CPQDIF_PersistController* p0, int p1);

    /// <summary>
    /// p8 is an out value written by the native side; p2 is sbyte* text owned by the caller.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static int ControllerCreateChannel(CPQDIF_PersistController* p0, int p1, sbyte* p2, ts* p3, ts* p4, uint p5, ts* p6, int p7, uint* p8);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static uint wcslen(char* p0);

    /// <summary>
    /// AssignVariant calls this on its destination before VariantCopy.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void VariantInit(tagVARIANT* p0);

    /// <summary>
    /// p1 and p2 describe a raw byte buffer and its length, both owned by the caller.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void FlatFileConvertBytes(CPQDIF_PC_FlatFile* p0, byte* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool FlatFileProcessBytes(CPQDIF_PC_FlatFile* p0, byte* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool FlatFileCloseEditable(CPQDIF_PC_FlatFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool FlatFileCloseReadOnly(CPQDIF_PC_FlatFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool FlatFileCreate(CPQDIF_PC_FlatFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool FlatFileCanWriteIncremental(CPQDIF_PC_FlatFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int FlatFileGetBytesWritten(CPQDIF_PC_FlatFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void FlatFileCheckPoint(CPQDIF_PC_FlatFile* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int FlatFileGetState(CPQDIF_PC_FlatFile* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void FlatFileSetOption(CPQDIF_PC_FlatFile* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void FlatFileClose(CPQDIF_PC_FlatFile* p0);

    /// <summary>
    /// The result is an HRESULT, which AssignVariant passes to ThrowIfComFailed.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool GeneralGetTime(CPQDIF_R_General* p0, _GUID* p1, ts* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool GeneralGetReal(CPQDIF_R_General* p0, _GUID* p1, double p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool GeneralGetInteger(CPQDIF_R_General* p0, _GUID* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool GeneralRetrieve(CPQDIF_R_General* p0, _GUID* p1, double* p2);

    /// <summary>
    /// Atomically adds one to *p0 and returns the new value; AddRefBstrData uses it on the count
    /// stored at offset 8.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static int InterlockedIncrement(int* p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static int memcmp(void* p0, void* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ComSeriesGetReal(CPQDIF_COMSupport* p0, double* p1, ts* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ComUInt64ToValueType(CPQDIF_COMSupport* p0, ts* p1, double* p2);

    /// <summary>
    /// Takes a byte count as uint, so the -1 size produced by the guards in CopyArrayToNative and
    /// AnsiToWide arrives here as 0xFFFFFFFF. The memory comes back uninitialised.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void* malloc(uint p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.exception* AssignException(std.exception* p0, std.exception* p1);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void DestroyException(std.exception* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ScalarGetValue(CPQDIF_E_Scalar* p0, int p1, PQDIFValue* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ScalarGetTypedValue(CPQDIF_E_Scalar* p0, int* p1, PQDIFValue* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ScalarGetRealValue(CPQDIF_E_Scalar* p0, double p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool ScalarGetReal(CPQDIF_E_Scalar* p0, double* p1);

    /// <summary>
    /// All nine outputs are written into storage the caller supplies: three _GUID values and six
    /// std.ad objects.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceGetDataSource(CPQDIF_R_DataSource* p0, _GUID* p1, _GUID* p2, _GUID* p3, std.ad* p4, std.ad* p5, std.ad* p6, std.ad* p7, std.ad* p8, std.ad* p9);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int DataSourceConnectGuidTextValue(CPQDIF_R_DataSource* p0, sbyte* p1, uint p2, _GUID* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int DataSourceConnectTimeStampGuidTextValue(CPQDIF_R_DataSource* p0, sbyte* p1, uint p2, uint p3, _GUID* p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int DataSourceConnectGenericValue(CPQDIF_R_DataSource* p0, int p1, uint p2, _GUID p3, uint p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int DataSourceConnectChannelValue(CPQDIF_R_DataSource* p0, int p1, uint p2, _GUID p3, _GUID p4, uint p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceConnectGenericRealValue(CPQDIF_R_DataSource* p0, int p1, int p2, double p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceConnectGenericIntValue(CPQDIF_R_DataSource* p0, int p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceConnectChannelId(CPQDIF_R_DataSource* p0, int p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceConnectTimeStampChannelId(CPQDIF_R_DataSource* p0, int p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceConnectChannelRealValue(CPQDIF_R_DataSource* p0, int p1, int p2, double p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.I1)]
    public unsafe extern static bool DataSourceConnectChannelIntValue(CPQDIF_R_DataSource* p0, int p1, int p2, int p3);

    /// <summary>
    /// AnsiToWide adds one to this length to count the terminating byte.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static uint StringLength(std.ad* p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.aq* ConstructWideString(std.aq* p0, std.aq* p1);

    /// <summary>
    /// AnsiToWide stores its converted text through this overload, before it frees the scratch
    /// buffer it allocated.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.aq* AssignWideString(std.aq* p0, char* p1);

    /// <summary>
    /// Writes an iterator into the caller's p1 storage and returns it. IteratorEqualsChecked and
    /// IteratorDistance read the first two 32-bit fields of such iterators.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.el* WideStringBegin(std.aq* p0, std.el* p1);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.el* WideStringEnd(std.aq* p0, std.el* p1);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static NativeAssignerA* ConstructNativeAssignerA(NativeAssignerA* p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.bp* CopyNativeAssignerA(std.bp* pd, NativeAssignerA* pd2);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void StringTidy(std.ad* p0, [MarshalAs(UnmanagedType.I1)] bool p1, uint p2);

    /// <summary>
    /// Inserts the single byte value at the given position in parms.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.ad* StringInsert(std.ad* parms, uint position, sbyte value);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static char* WideStringBuffer(std.aq* p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.eo* StringBegin(std.ad* p0, std.eo* p1);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.eo* StringEnd(std.ad* p0, std.eo* p1);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.ad* StringReplace(std.ad* p0, std.em p1, std.em p2, std.ad* p3);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void StringErase(std.ad* p0, uint p1);

    /// <summary>
    /// StdCall, like the other Win32 imports; p1 describes the exception object passed in p0.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// AnsiToWide calls this twice: first with a null output buffer to learn the size it needs,
    /// then with the buffer to convert into.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// IteratorEqualsChecked and IteratorDistance call this when the iterators fail their checks.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void _invalid_parameter_noinfo();

    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static uint strlen(sbyte* p0);

    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static std.locale.facet* DestroyFacet(std.locale.facet* p0);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as a method name. The parameter is the byte count
    /// to allocate.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void* @new(uint p0);

    /// <summary>
    /// Returns a without touching either object; s is ignored.
    /// </summary>
    [SpecialName]
    internal unsafe static std._Container_base_aux* ReturnContainerBase(std._Container_base_aux* a, std._Container_base_aux* s)
    {
        return a;
    }

    /// <summary>
    /// The object 12 bytes into the exception holds the message text, and CStr gives a pointer into
    /// it. Nothing is copied, so the pointer is good only while the exception object lives.
    /// </summary>
    internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* a)
    {
        return CStr((std.ad*)((nint)a + 12));
    }

    /// <summary>
    /// Uses the same 12-byte offset as GetLogicErrorMessage; the two layouts differ only in their
    /// declared types.
    /// </summary>
    internal unsafe static sbyte* GetRuntimeErrorMessage(std.runtime_error* a)
    {
        return CStr((std.ad*)((nint)a + 12));
    }

    /// <summary>
    /// A negative int has its high bit set, which marks a COM failure. For example, 0x80004005 seen
    /// as an int is negative and goes to _com_issue_error, while 0 and 1 pass through untouched.
    /// </summary>
    internal static void ThrowIfComFailed(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// Copies the first 32-bit field of s, the data pointer, into a; ReleaseBstr then raises the
    /// count in that shared data. Afterwards a and s refer to the same data block, and its count is
    /// one higher.
    /// </summary>
    [SpecialName]
    internal unsafe static _bstr_t* AssignBstr(_bstr_t* a, _bstr_t* s)
    {
        *(int*)a = *(int*)s;
        // The count is raised only after the pointer has been copied, so it lands on the data that
        // a now shares with s.
        ReleaseBstr(a);
        // a is returned so calls can be chained, as an assignment operator does.
        return a;
    }

    internal unsafe static void ReleaseBstr(_bstr_t* a)
    {
        // Zero in the first field means there is no data, so no count is touched.
        if (*(int*)a != 0)
        {
            // The first field is treated as a 32-bit pointer to the data block.
            AddRefBstrData((_bstr_t.Data_t*)(*(int*)a));
        }
    }

    internal unsafe static uint AddRefBstrData(_bstr_t.Data_t* a)
    {
        // The count lives 8 bytes into the data block; InterlockedIncrement keeps concurrent
        // increments from being lost.
        InterlockedIncrement((int*)((nint)a + 8));
        // The result is read back from the field, so a count of 2 becomes 3 and the method returns
        // 3.
        return (uint)(*(int*)((nint)a + 8));
    }

    [SpecialName]
    internal unsafe static _variant_t* AssignVariant(_variant_t* a, _variant_t* varSrc)
    {
        // VariantCopy clears its destination before copying, so a must be initialised first;
        // otherwise whatever bytes it held would be cleared as though they were a live variant.
        VariantInit((tagVARIANT*)a);
        // A failed copy turns into a COM error through ThrowIfComFailed instead of returning a
        // half-copied a.
        ThrowIfComFailed(VariantCopy((tagVARIANT*)a, (tagVARIANT*)varSrc));
        return a;
    }

    internal unsafe static CPQDIF_R_Settings* GetObservationSettings(CPQDIF_R_Observation* a)
    {
        // The settings pointer is stored 84 bytes into the observation and read as a 32-bit int
        // before it is widened back to a pointer.
        return (CPQDIF_R_Settings*)(*(int*)((nint)a + 84));
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool SetChannelValueFm(CPQDIF_R_Settings* a, uint idxChannel, double dVal)
    {
        // All five setters have the same shape: each passes a different static field as the _GUID
        // key, by value, and returns the native bool unchanged.
        return SettingsSetGeneral(a, idxChannel, fm, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool SetChannelValueHl(CPQDIF_R_Settings* a, uint idxChannel, double dVal)
    {
        return SettingsSetGeneral(a, idxChannel, hl, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool SetChannelValueGm(CPQDIF_R_Settings* a, uint idxChannel, double dVal)
    {
        return SettingsSetGeneral(a, idxChannel, gm, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool SetChannelValueHi(CPQDIF_R_Settings* a, uint idxChannel, double dVal)
    {
        return SettingsSetGeneral(a, idxChannel, hi, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool SetChannelValueGe(CPQDIF_R_Settings* a, uint idxChannel, double dVal)
    {
        return SettingsSetGeneral(a, idxChannel, ge, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool GetChannelValueFm(CPQDIF_R_Settings* a, uint idxChannel, double* dVal)
    {
        // The getters mirror the setters with the same five fields; on success the value is
        // written through dVal into caller storage.
        return SettingsGetGeneral(a, idxChannel, fm, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool GetChannelValueHl(CPQDIF_R_Settings* a, uint idxChannel, double* dVal)
    {
        return SettingsGetGeneral(a, idxChannel, hl, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool GetChannelValueGm(CPQDIF_R_Settings* a, uint idxChannel, double* dVal)
    {
        return SettingsGetGeneral(a, idxChannel, gm, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool GetChannelValueHi(CPQDIF_R_Settings* a, uint idxChannel, double* dVal)
    {
        return SettingsGetGeneral(a, idxChannel, hi, dVal);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool GetChannelValueGe(CPQDIF_R_Settings* a, uint idxChannel, double* dVal)
    {
        return SettingsGetGeneral(a, idxChannel, ge, dVal);
    }

    internal unsafe static _GUID* GetElementGuid(CPQDIF_Element* a)
    {
        // Returns a pointer into the element itself, 4 bytes in, not a copy; ReadGuidValue turns
        // such a pointer into a managed Guid.
        return (_GUID*)((nint)a + 4);
    }

    internal unsafe static int GetElementType(CPQDIF_Element* a)
    {
        // The type code is the int 20 bytes into the element. GetVectorArray chooses its reader
        // from this value.
        return *(int*)((nint)a + 20);
    }

    internal unsafe static uint GetInfoCount(CPQDIF_Info* a)
    {
        // The info object is read with the std.bk layout, so its count is worked out in
        // GetElementCount.
        return GetElementCount((std.bk*)a);
    }

    internal unsafe static void SetFlatFileName(CPQDIF_PC_FlatFile* a, sbyte* fname)
    {
        // The file name is held in the std.ad object 32 bytes into the flat-file object;
        // AssignString copies fname into it.
        AssignString((std.ad*)((nint)a + 32), fname);
    }

    internal unsafe static sbyte* GetFlatFileName(CPQDIF_PC_FlatFile* a)
    {
        // Reads the name from the same 32-byte offset that SetFlatFileName writes to.
        return CStr((std.ad*)((nint)a + 32));
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool CloseFlatFile(CPQDIF_PC_FlatFile* a)
    {
        FlatFileClose(a);
        // The result is false no matter how FlatFileClose went.
        return false;
    }

    internal unsafe static System.ValueType ReadGuidValue(_GUID* psrc)
    {
        System.ValueType dst = null;
        // PtrToStructure copies 16 bytes from native memory into a new Guid. The casts unbox that
        // Guid and box it again as a ValueType, so the caller's copy does not depend on the native
        // memory afterwards.
        dst = (System.ValueType)(System.Guid)System.Runtime.InteropServices.Marshal.PtrToStructure((System.IntPtr)(void*)psrc, typeof(System.Guid));
        return dst;
    }

    internal static int GetPhysicalType(Type type)
    {
        // -1 is the result for any type not listed below, such as long, uint, sbyte or string.
        int physicalType = -1;
        if (typeof(bool) == type)
        {
            physicalType = 2;
        }
        else if (typeof(char) == type || typeof(byte) == type)
        {
            // char and byte both map to 20, so the type code does not tell the two apart.
            physicalType = 20;
        }
        else if (typeof(short) == type)
        {
            physicalType = 21;
        }
        else if (typeof(int) == type)
        {
            physicalType = 22;
        }
        else if (typeof(float) == type)
        {
            physicalType = 40;
        }
        else if (typeof(double) == type)
        {
            physicalType = 41;
        }
        return physicalType;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool TryConvertScalarValue(int* typePhysical, PQDIFValue* theValue, object value)
    {
        bool converted = true;
        // The code taken from the value's runtime type overrides whatever the caller passed in, so
        // *typePhysical ends up matching the managed type. A type that GetPhysicalType does not
        // list (-1) keeps the caller's code.
        int valuePhysicalType = GetPhysicalType(value.GetType());
        if (valuePhysicalType != -1 && *typePhysical != valuePhysicalType)
        {
            *typePhysical = valuePhysicalType;
        }
        // A cast that does not match the boxed type throws InvalidCastException. It is caught here
        // and converted is set to false.
        try
        {
            // Each case writes at the start of theValue with the width of its cast, and bytes past
            // that width keep their old contents. Each unboxing cast needs the boxed type exactly,
            // so a boxed int under case 41 throws and is caught.
            switch (*typePhysical)
            {
                case 1:
                    *(sbyte*)theValue = (sbyte)value;
                    *(short*)theValue = (short)value;
                    *(int*)theValue = (int)value;
                    break;

                case 2:
                    *(short*)theValue = (short)value;
                    *(int*)theValue = (int)value;
                    break;

                case 3:
                    *(int*)theValue = (int)value;
                    break;

                case 10:
                case 20:
                    *(sbyte*)theValue = unchecked((sbyte)Convert.ToInt32(value));
                    break;

                case 11:
                case 21:
                    *(short*)theValue = (short)value;
                    break;

                case 22:
                    *(int*)theValue = (int)value;
                    break;

                case 30:
                    *(byte*)theValue = (byte)value;
                    break;

                case 31:
                    *(ushort*)theValue = (ushort)value;
                    break;

                case 32:
                    *(int*)theValue = (int)((uint)value);
                    break;

                case 40:
                    *(float*)theValue = (float)value;
                    break;

                case 41:
                    *(double*)theValue = (double)value;
                    break;

                case 42:
                case 43:
                case 50:
                case 60:
                    // These codes write nothing to theValue, and converted stays true.
                    break;

                // Unknown codes return false.
                default:
                    converted = false;
                    break;
            }
        }
        catch (Exception)
        {
            converted = false;
        }
        return converted;
    }

    internal unsafe static Array GetVectorArray(CPQDIF_E_Vector* vect)
    {
        Array array = null;
        // The vector is read with the element layout so that its type code at offset 20 can be
        // used.
        int elementType = GetElementType((CPQDIF_Element*)vect);
        try
        {
            // Codes in the same case group use the same reader, for example 1, 10 and 20. A code
            // that matches no case leaves array null.
            switch (elementType)
            {
                case 1:
                case 10:
                case 20:
                    array = ou(vect);
                    break;

                case 2:
                case 11:
                case 21:
                    array = ov(vect);
                    break;

                case 3:
                case 22:
                    array = ow(vect);
                    break;

                case 30:
                    array = ox(vect);
                    break;

                case 31:
                    array = oy(vect);
                    break;

                case 32:
                    array = oz(vect);
                    break;

                case 40:
                    array = pa(vect);
                    break;

                case 41:
                    array = pb(vect);
                    break;
            }
        }
        catch (Exception)
        {
        }
        return array;
    }

    internal unsafe static uint* CopyArrayToNative(uint[] ar)
    {
        int i;
        int length;
        uint* buffer = null;
        // An empty array skips the allocation, and null is returned.
        length = ar.Length;
        if (length > 0)
        {
            int num3 = length;
            // The size is four bytes per element, so 3 elements need 12 bytes. Lengths above
            // 0x3fffffff give -1, which malloc receives as 0xFFFFFFFF.
            int size = (((uint)num3) <= 0x3fffffff) ? (num3 * 4) : -1;
            // The buffer comes from malloc, so the caller owns it and must release it with free.
            buffer = (uint*)malloc((uint)size);
            for (i = 0; i < length; i++)
            {
                *((int*)((nint)buffer + (i * 4))) = (int)ar[i];
            }
        }
        return buffer;
    }

    internal unsafe static uint GetElementCount(std.bk* a)
    {
        // The two ints at offsets 16 and 12 are the end and start addresses, and each element
        // takes 24 bytes. For example, a start of 0x1000 and an end of 0x1048 give 72 / 24 = 3.
        return (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / 24);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorSbyteValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        sbyte* buffer;
        int length = arValues.Length;
        buffer = (sbyte*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((sbyte*)((nint)buffer + i)) = (sbyte)arValues.GetValue(i);
        }
        // true is returned whenever the loop finishes, since no step reports a failure.
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorShortValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        short* buffer;
        int length = arValues.Length;
        buffer = (short*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((short*)((nint)buffer + (i * 2))) = (short)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorIntValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        int* buffer;
        int length = arValues.Length;
        buffer = (int*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((int*)((nint)buffer + (i * 4))) = (int)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorByteValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        byte* buffer;
        int length = arValues.Length;
        buffer = GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((byte*)((nint)buffer + i)) = (byte)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorUshortValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        ushort* buffer;
        int length = arValues.Length;
        buffer = (ushort*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((ushort*)((nint)buffer + (i * 2))) = (ushort)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorUintValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        uint* buffer;
        int length = arValues.Length;
        buffer = (uint*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((uint*)((nint)buffer + (i * 4))) = (uint)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorFloatValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        float* buffer;
        int length = arValues.Length;
        buffer = (float*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((float*)((nint)buffer + (i * 4))) = (float)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool WriteVectorDoubleValues(CPQDIF_E_Vector* vect, Array arValues)
    {
        int i;
        double* buffer;
        int length = arValues.Length;
        buffer = (double*)GetVectorBuffer(vect);
        for (i = 0; i < length; i++)
        {
            *((double*)((nint)buffer + (i * 8))) = (double)arValues.GetValue(i);
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool IteratorEquals(std._Iterator_base_secure* a, std._Iterator_base_secure* _Other)
    {
        int num;
        // Only the first 32-bit field of each iterator is compared; the fields after it play no
        // part.
        if (*((int*)a) == *((int*)_Other))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool IteratorIsValid(std._Iterator_base_secure* a)
    {
        int num;
        // An iterator whose first field is zero counts as invalid.
        if (*((int*)a) != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    internal unsafe static std.aq* AnsiToWide(std.ad* src, std.aq* dst)
    {
        char* chArray;
        int num;
        int num2;
        // One is added so that the terminating byte is converted too, and the wide result comes
        // out null-terminated.
        int src_size = (int)StringLength(src) + 1;
        // Code page 0 is CP_ACP, the system ANSI code page. A null output buffer with size 0 makes
        // the call return the number of wide characters needed, including the terminator.
        num2 = MultiByteToWideChar(0, 0, CStr(src), src_size, null, 0);
        num = num2;
        // Two bytes per wide character, so 6 characters need 12 bytes. A negative count seen as
        // uint exceeds the bound and gives -1.
        int size = (((uint)num) <= 0x7fffffff) ? (num * 2) : -1;
        chArray = (char*)malloc((uint)size);
        // The second call converts into chArray, with num2 as its capacity.
        MultiByteToWideChar(0, 0, CStr(src), src_size, chArray, num2);
        AssignWideString(dst, chArray);
        // chArray is freed only after AssignWideString has used it, so dst never has to read from
        // freed memory.
        free((void*)chArray);
        return dst;
    }

    internal unsafe static std.random_access_iterator_tag* ReturnRandomAccessTag(std.random_access_iterator_tag* cookie, std.el* s)
    {
        // Returns cookie unchanged; s is ignored.
        return cookie;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool IteratorNotEquals(std.el* a, std.el* _Right)
    {
        int num;
        // The result is the negation of IteratorEqualsChecked, so it carries the same checks and
        // the same call to _invalid_parameter_noinfo.
        if (!IteratorEqualsChecked(a, _Right))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal unsafe static bool IteratorEqualsChecked(std.el* a, std.el* _Right)
    {
        // A first field equal to -4 skips the checks. Otherwise a must be valid and must share its
        // first field with _Right, or _invalid_parameter_noinfo is called.
        if (*((int*)a) != -4)
        {
            if (!IteratorIsValid((std._Iterator_base_secure*)a) || !IteratorEquals((std._Iterator_base_secure*)a, (std._Iterator_base_secure*)_Right))
            {
                _invalid_parameter_noinfo();
            }
        }
        int num;
        // Equality is decided by the second 32-bit field alone, at offset 4.
        if (*((int*)((nint)a + 4)) == *((int*)((nint)_Right + 4)))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    internal unsafe static int IteratorDistance(std.el* a, std.el* _Right)
    {
        // Runs the same checks as IteratorEqualsChecked before it subtracts.
        if (*((int*)a) != -4)
        {
            if (!IteratorIsValid((std._Iterator_base_secure*)a) || !IteratorEquals((std._Iterator_base_secure*)a, (std._Iterator_base_secure*)_Right))
            {
                _invalid_parameter_noinfo();
            }
        }
        // The byte difference of the offset-4 fields is halved, giving a count of two-byte units:
        // 0x108 minus 0x100 is 8 bytes, which gives 4. The arithmetic shift keeps a negative sign
        // when a comes before _Right.
        return (*((int*)((nint)a + 4)) - *((int*)((nint)_Right + 4))) >> 1;
    }

    [SpecialName]
    internal unsafe static NativeAssignerA* AssignNativeAssignerA(NativeAssignerA* a, NativeAssignerA* s)
    {
        // Returns a without copying anything from s.
        return a;
    }
}
