/*
 * Connects native host objects to the Autodesk Windows ribbon framework and to Vault, and also
 * runs the module's load, unload and exit-list bookkeeping. Each host shown holds a pointer to an
 * implementation object in its first field. Host methods check that pointer and forward to
 * implementation overloads, which act on ComponentManager's application menu, InfoCenter toolbar,
 * quick access toolbar and tooltip. Managed objects are reached from native memory through
 * GCHandle roots: the first eight bytes of a root store the handle, Alloc creates it, Set or
 * Assign replace its target, Get reads it, and Free releases it and zeroes the slot. Module
 * start-up and domain unload share a reference count, a lazily created lock and encoded
 * exit-callback lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Xml;
using Autodesk.Internal.InfoCenter;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using AcquireFilesSettings = Autodesk.DataManagement.Client.Framework.Vault.Settings.AcquireFilesSettings;
using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;
using FileAcquisitionResult = Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult;
using FileIteration = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration;
using FilePathAbsolute = Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute;
using FormsLibrary = Autodesk.DataManagement.Client.Framework.Forms.Library;
using IEntity = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity;
using LoginSettings = Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings.LoginSettings;
using VaultFolder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;
using VaultFormsLibrary = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library;
using VaultLibrary = Autodesk.DataManagement.Client.Framework.Vault.Library;
using WebServices = Autodesk.Connectivity.WebServices;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static, and each one like it below, at one fixed address
	/// for its lifetime, so pointers to it stay valid.
	/// </summary>
	[FixedAddressValueType]
	internal static a.am moduleState;

	/// <summary>
	/// OnDomainUnload sets this to 1 through Interlocked.Exchange. Only the first caller that sees
	/// the old 0 does the unload work, and later notifications do nothing. ResetUnloadStarted puts
	/// it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadStarted;

	/// <summary>
	/// Progress fields like this one go back to progress_uninitialized through the matching Reset*
	/// method further down.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress processProgress;

	[FixedAddressValueType]
	internal static b.Progress vtableProgress;

	/// <summary>
	/// OnDomainUnload does nothing while this is 0, so unload work runs only after the app domain
	/// side has been initialized.
	/// </summary>
	[FixedAddressValueType]
	internal static int appDomainInitialized;

	[FixedAddressValueType]
	internal static bool defaultDomainInitialized;

	[FixedAddressValueType]
	internal static b.Progress nativeProgress;

	[FixedAddressValueType]
	internal static b.Progress appDomainProgress;

	/// <summary>
	/// End of the app-domain exit list. _initatexit_app_domain sets it equal to the begin pointer,
	/// and equal pointers mean the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds the IntPtr form of the GCHandle for the module lock object, or null when none exists.
	/// GetLockHandle turns it back into a GCHandle.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	/// <summary>
	/// Counts AddLockRef calls not yet matched by ReleaseLockRef. The lock handle is freed when the
	/// count drops back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list in entries, not bytes: the 256 bytes allocated for it
	/// hold 32 eight-byte function pointers.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list. It is stored only in the form EncodePointer returns, so
	/// it has to go through DecodePointer before it can be used as an address.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Kernel32 pair used to keep exit-list pointers in encoded form. A value from EncodePointer is
	/// only meaningful after DecodePointer turns it back.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Secure C runtime wide-string copy. The second argument is the destination capacity in
	/// characters, terminator included, and the return value is 0 on success.
	/// </summary>
	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcscpy_s", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int wcscpy_s(char* p0, ulong p1, char* p2);

	/// <summary>
	/// Reentrant wide-string tokenizer. The third argument keeps the scan position between calls,
	/// so separate tokenizations do not disturb each other.
	/// </summary>
	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcstok_s", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* wcstok_s(char* p0, char* p1, char** p2);

	/// <summary>
	/// Native allocation entry point bound through MethodImplOptions.Unmanaged. The Construct*
	/// helpers allocate through it, and the Delete* and Destroy* helpers release through delete.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* @new(ulong p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DeleteSized(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal unsafe static extern void delete(void* p0);

	/// <summary>
	/// Native substring search behind the managed wcsstr wrapper. It returns a pointer into the
	/// first string, or null when the second string is not found.
	/// </summary>
	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcsstr", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* NativeWcsstr(char* p0, char* p1);

	/// <summary>
	/// Registry calls that return a Win32 error code, 0 on success, and write the key handle
	/// through their out pointer.
	/// </summary>
	[DllImport("ADVAPI32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegCreateKeyExW", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int RegCreateKeyExW(HKEY__* p0, char* p1, uint p2, char* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);

	[DllImport("ADVAPI32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegOpenKeyExW", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

	/// <summary>
	/// Device-context calls used by InitializeScreenDpi: GetDC on the desktop window, GetDeviceCaps
	/// to query it and ReleaseDC to give it back.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReleaseDC", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ReleaseDC(HWND__* p0, HDC__* p1);

	[DllImport("GDI32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetDeviceCaps", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetDeviceCaps(HDC__* p0, int p1);

	[DllImport("USER32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetDesktopWindow", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HWND__* GetDesktopWindow();

	[DllImport("USER32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetDC", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HDC__* GetDC(HWND__* p0);

	[DllImport("USER32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "MoveWindow", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int MoveWindow(HWND__* p0, int p1, int p2, int p3, int p4, int p5);

	/// <summary>
	/// Fills a caller-provided tagRECT with the window's client area.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetClientRect", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetClientRect(HWND__* p0, tagRECT* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Runs C runtime termination without ending the process. OnNativeExit calls it only when abx
	/// is set.
	/// </summary>
	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", ExactSpelling = false, PreserveSig = true, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Reads the first pointer-sized field of the struct as its wide-character buffer. The pointer
	/// is returned as is and nothing is copied.
	/// </summary>
	internal unsafe static char* StringToWcharBuffer(StringToWchar* self)
	{
		return *(char**)self;
	}

	/// <summary>
	/// Deleting-destructor form. It always runs DestructRibbonItemHost, then frees the storage only
	/// when bit 0 of flags is set. Flags 0 destroys an object whose memory the caller still owns;
	/// flags 1 destroys and frees it. The pointer is returned either way and must not be used after
	/// a free.
	/// </summary>
	internal unsafe static void* DeleteRibbonItemHost(RibbonItemHost* self, uint flags)
	{
		Module1.DestructRibbonItemHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Same destruct-then-optionally-free shape as DeleteRibbonItemHost. The list host's own
	/// destructor does the type-specific work.
	/// </summary>
	internal unsafe static void* DeleteRibbonListHost(RibbonListHost* self, uint flags)
	{
		Module1.DestructRibbonListHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonComboHost(RibbonComboHost* self, uint flags)
	{
		Module1.DestructRibbonComboHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonLabelHost(RibbonLabelHost* self, uint flags)
	{
		Module1.DestructRibbonLabelHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonCommandItemHost(RibbonCommandItemHost* self, uint flags)
	{
		Module1.DestructRibbonCommandItemHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonCheckBoxHost(RibbonCheckBoxHost* self, uint flags)
	{
		Module1.DestructRibbonCheckBoxHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonMenuItemHost(RibbonMenuItemHost* self, uint flags)
	{
		Module1.DestructRibbonMenuItemHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonButtonHost(RibbonButtonHost* self, uint flags)
	{
		Module1.DestructRibbonButtonHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonToggleButtonHost(RibbonToggleButtonHost* self, uint flags)
	{
		Module1.DestructRibbonToggleButtonHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonListButtonHost(RibbonListButtonHost* self, uint flags)
	{
		Module1.DestructRibbonListButtonHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonRadioButtonGroupHost(RibbonRadioButtonGroupHost* self, uint flags)
	{
		Module1.DestructRibbonRadioButtonGroupHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonSplitButtonHost(RibbonSplitButtonHost* self, uint flags)
	{
		Module1.DestructRibbonSplitButtonHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonMenuButtonHost(RibbonMenuButtonHost* self, uint flags)
	{
		Module1.DestructRibbonMenuButtonHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonCheckListButtonHost(RibbonCheckListButtonHost* self, uint flags)
	{
		Module1.DestructRibbonCheckListButtonHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonSliderHost(RibbonSliderHost* self, uint flags)
	{
		Module1.DestructRibbonSliderHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonSpinnerHost(RibbonSpinnerHost* self, uint flags)
	{
		Module1.DestructRibbonSpinnerHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonDoubleSpinnerHost(RibbonDoubleSpinnerHost* self, uint flags)
	{
		Module1.DestructRibbonDoubleSpinnerHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonTextBoxHost(RibbonTextBoxHost* self, uint flags)
	{
		Module1.DestructRibbonTextBoxHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonRowPanelHost(RibbonRowPanelHost* self, uint flags)
	{
		Module1.DestructRibbonRowPanelHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void* DeleteRibbonFoldPanelHost(RibbonFoldPanelHost* self, uint flags)
	{
		Module1.DestructRibbonFoldPanelHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Releases the shared airlook manager and clears the static, so GetAirlookManager returns null
	/// afterwards. A second call finds null and skips delete. DestructAirlookManager has no work,
	/// so only the memory is released here.
	/// </summary>
	internal unsafe static void DestroyAirlookManagerInstance()
	{
		if (Module1.airlookManager != null)
		{
			Module1.delete(Module1.airlookManager);
		}
		Module1.airlookManager = null;
	}

	/// <summary>
	/// No destructor call is made here, matching the empty DestructAirlookManager. Memory is freed
	/// only when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DeleteAirlookManager(AirlookManager* self, uint flags)
	{
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static AirlookManager* GetAirlookManager()
	{
		return Module1.airlookManager;
	}

	/// <summary>
	/// The manager's storage begins with a 1024-character wide buffer, and the copy is bounded by
	/// that size including the terminator, so at most 1023 characters fit.
	/// </summary>
	internal unsafe static void SetAirlookManagerString(AirlookManager* self, char* value)
	{
		Module1.wcscpy_s((char*)self, 1024uL, value);
	}

	/// <summary>
	/// Returns the buffer SetAirlookManagerString writes, as a pointer into the manager rather than
	/// a copy.
	/// </summary>
	internal unsafe static char* GetAirlookManagerString(AirlookManager* self)
	{
		return (char*)self;
	}

	internal unsafe static AirlookManager* ConstructAirlookManager(AirlookManager* self)
	{
		return self;
	}

	internal unsafe static void DestructAirlookManager(AirlookManager* self)
	{
	}

	/// <summary>
	/// Stores the native handle in ComponentManager.ApplicationWindow. GetApplicationWindow reads
	/// the same property back as a pointer.
	/// </summary>
	internal unsafe static void SetApplicationWindow(AirlookManager* self, HWND__* hWnd)
	{
		ComponentManager.ApplicationWindow = new IntPtr((void*)hWnd);
	}

	internal unsafe static HWND__* GetApplicationWindow(AirlookManager* self)
	{
		return (HWND__*)ComponentManager.ApplicationWindow.ToPointer();
	}

	/// <summary>
	/// Probes whether a WPF window can be created on the current thread by constructing one and
	/// setting a property. Any exception during the probe yields false. The window is never shown
	/// by this method.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanCreateWpfWindow(AirlookManager* self)
	{
		bool result;
		try
		{
			new System.Windows.Window().ShowActivated = false;
			result = true;
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Bounded copies into fixed-size buffers: 2048 characters for an a.i destination and 1024 for
	/// an a.j, each count including the terminator. The wcscpy_s return code is passed back to the
	/// caller.
	/// </summary>
	internal unsafe static int CopyWideString(a.i* _Destination, char* _Source)
	{
		return Module1.wcscpy_s((char*)_Destination, 2048uL, _Source);
	}

	internal unsafe static int CopyWideString(a.j* _Destination, char* _Source)
	{
		return Module1.wcscpy_s((char*)_Destination, 1024uL, _Source);
	}

	/// <summary>
	/// Copies a null-terminated wide string into a managed string. A null pointer gives an empty
	/// string.
	/// </summary>
	internal unsafe static string WcharToString(char* value)
	{
		return new string(value);
	}

	/// <summary>
	/// Builds the host around a newly allocated implementation. The field is cleared first and set
	/// only after construction has finished.
	/// </summary>
	internal unsafe static ApplicationMenuHost* ConstructApplicationMenuHost(ApplicationMenuHost* self)
	{
		*(ApplicationMenuImp**)self = null;
		// The implementation needs just 1 byte because ConstructApplicationMenuImp stores nothing.
		// flag becomes true once construction returns, so the finally block frees the allocation
		// only if construction threw. A null allocation leaves the host pointer null, and the
		// forwarding methods then do nothing.
		ApplicationMenuImp* ptr = (ApplicationMenuImp*)Module1.@new(1uL);
		bool flag = false;
		ApplicationMenuImp* ptr2;
		try
		{
			if (ptr != null)
			{
				ptr2 = Module1.ConstructApplicationMenuImp(ptr);
				flag = true;
			}
			else
			{
				ptr2 = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr);
			}
		}
		*(ApplicationMenuImp**)self = ptr2;
		return self;
	}

	/// <summary>
	/// Destroys and frees the implementation if there is one, then nulls the field so that a second
	/// destruct finds nothing to free.
	/// </summary>
	internal unsafe static void DestructApplicationMenuHost(ApplicationMenuHost* self)
	{
		ApplicationMenuImp* ptr = *(ApplicationMenuImp**)self;
		if (ptr != null)
		{
			Module1.DestructApplicationMenuImp(ptr);
			Module1.delete(ptr);
		}
		*(ApplicationMenuImp**)self = null;
	}

	internal unsafe static void* DeleteApplicationMenuImp(ApplicationMenuImp* self, uint flags)
	{
		Module1.DestructApplicationMenuImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Tears down the shared application menu host in order: destruct, which frees its
	/// implementation, then free, then clear the static so GetApplicationMenuHost returns null.
	/// </summary>
	internal unsafe static void DestroyApplicationMenuHostInstance()
	{
		if (Module1.applicationMenuHost != null)
		{
			Module1.DestructApplicationMenuHost(Module1.applicationMenuHost);
			Module1.delete(Module1.applicationMenuHost);
		}
		Module1.applicationMenuHost = null;
	}

	internal unsafe static void* DeleteApplicationMenuHost(ApplicationMenuHost* self, uint flags)
	{
		Module1.DestructApplicationMenuHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static ApplicationMenuHost* GetApplicationMenuHost()
	{
		return Module1.applicationMenuHost;
	}

	/// <summary>
	/// Host methods of this shape forward only when the implementation pointer is non-null, so a
	/// host whose allocation failed ignores the call.
	/// </summary>
	internal unsafe static void ConfigureApplicationMenu(ApplicationMenuHost* self)
	{
		ApplicationMenuImp* imp = *(ApplicationMenuImp**)self;
		if (imp != null)
		{
			Module1.ConfigureApplicationMenu(imp);
		}
	}

	internal unsafe static void HideApplicationMenu(ApplicationMenuHost* self)
	{
		ApplicationMenuImp* imp = *(ApplicationMenuImp**)self;
		if (imp != null)
		{
			Module1.HideApplicationMenu(imp);
		}
	}

	internal unsafe static void LoadApplicationMenuContent(ApplicationMenuHost* self, char* pszFile)
	{
		ApplicationMenuImp* imp = *(ApplicationMenuImp**)self;
		if (imp != null)
		{
			Module1.LoadApplicationMenuContent(imp, pszFile);
		}
	}

	internal unsafe static void AddRecentDocument(ApplicationMenuHost* self, char* pszFile)
	{
		ApplicationMenuImp* imp = *(ApplicationMenuImp**)self;
		if (imp != null)
		{
			Module1.AddRecentDocument(imp, pszFile);
		}
	}

	internal unsafe static void ClearRecentDocuments(ApplicationMenuHost* self)
	{
		ApplicationMenuImp* imp = *(ApplicationMenuImp**)self;
		if (imp != null)
		{
			Module1.ClearRecentDocuments(imp);
		}
	}

	internal unsafe static ApplicationMenuImp* ConstructApplicationMenuImp(ApplicationMenuImp* self)
	{
		return self;
	}

	internal unsafe static void DestructApplicationMenuImp(ApplicationMenuImp* self)
	{
	}

	/// <summary>
	/// Hides the recent-documents, open-documents and document-view buttons, and sets the exit
	/// button text from akm(..., 1) on the shared airlook manager.
	/// </summary>
	internal unsafe static void ConfigureApplicationMenu(ApplicationMenuImp* self)
	{
		ApplicationMenu applicationMenu = ComponentManager.ApplicationMenu;
		applicationMenu.RecentDocumentsButton.IsVisible = false;
		applicationMenu.OpenDocumentsButton.IsVisible = false;
		applicationMenu.IsDocumentViewButtonVisible = false;
		applicationMenu.ExitButton.Text = new string(Module1.akm(Module1.GetAirlookManager(), 1));
	}

	internal unsafe static void HideApplicationMenu(ApplicationMenuImp* self)
	{
		ApplicationMenu applicationMenu = ComponentManager.ApplicationMenu;
		applicationMenu.RecentDocumentsButton.IsVisible = false;
		applicationMenu.OpenDocumentsButton.IsVisible = false;
		applicationMenu.OptionsButton.IsVisible = false;
		applicationMenu.ExitButton.IsVisible = false;
		applicationMenu.IsDocumentViewButtonVisible = false;
		applicationMenu.IsDocumentGroupByButtonVisible = false;
		// PlacementRectangle is a struct, so each field is changed on a local copy that is then
		// assigned back to the property. The four round trips leave a zero-size rectangle at the
		// origin.
		System.Windows.Rect placementRectangle = applicationMenu.PlacementRectangle;
		placementRectangle.X = 0.0;
		applicationMenu.PlacementRectangle = placementRectangle;
		System.Windows.Rect placementRectangle2 = applicationMenu.PlacementRectangle;
		placementRectangle2.Y = 0.0;
		applicationMenu.PlacementRectangle = placementRectangle2;
		System.Windows.Rect placementRectangle3 = applicationMenu.PlacementRectangle;
		placementRectangle3.Width = 0.0;
		applicationMenu.PlacementRectangle = placementRectangle3;
		System.Windows.Rect placementRectangle4 = applicationMenu.PlacementRectangle;
		placementRectangle4.Height = 0.0;
		applicationMenu.PlacementRectangle = placementRectangle4;
	}

	internal unsafe static void LoadApplicationMenuContent(ApplicationMenuImp* self, char* pszFile)
	{
		XmlTextReader xmlTextReader = new XmlTextReader(new string(pszFile));
		// With XmlResolver set to null, the reader resolves no external references while the XAML
		// is parsed.
		xmlTextReader.XmlResolver = null;
		try
		{
			// XamlReader.Load builds the object tree. The cast throws InvalidCastException if the
			// root is not a MenuContent, and the finally block still closes the reader before the
			// exception leaves.
			ComponentManager.ApplicationMenu.MenuContent = (MenuContent)XamlReader.Load(xmlTextReader);
		}
		finally
		{
			xmlTextReader.Close();
		}
	}

	internal unsafe static void AddRecentDocument(ApplicationMenuImp* self, char* pszFile)
	{
		// A path that does not point to an existing file is ignored without any error.
		if (File.Exists(new string(pszFile)))
		{
			RibbonItemCollection items = ComponentManager.ApplicationMenu.MenuContent.RecentDocuments;
			string text = new string(pszFile);
			DocumentItem documentItem = new DocumentItem();
			documentItem.FullName = text;
			documentItem.Text = Path.GetFileName(text);
			documentItem.LastWriteTime = File.GetLastWriteTime(text);
			documentItem.LastAccessTime = File.GetLastAccessTime(text);
			// The id uses the count before the add. For example, with two recent documents already
			// present, the new entry gets ID_RecentFile_2.
			documentItem.Id = "ID_RecentFile_" + items.Count.ToString();
			items.Add(documentItem);
		}
	}

	internal unsafe static void ClearRecentDocuments(ApplicationMenuImp* self)
	{
		ComponentManager.ApplicationMenu.MenuContent.RecentDocuments.Clear();
	}

	/// <summary>
	/// Depth-first search in list order. An item's own id is checked before its children, and
	/// recursion descends only into ApplicationMenuItem entries that have at least one child. The
	/// first match wins, and null means no item at any depth had that id.
	/// </summary>
	internal unsafe static RibbonItem FindApplicationMenuItem(ApplicationMenuImp* self, RibbonItemCollection items, string id)
	{
		foreach (RibbonItem ribbonItem in (Collection<RibbonItem>)items)
		{
			if (ribbonItem.Id == id)
			{
				return ribbonItem;
			}
			ApplicationMenuItem applicationMenuItem = ribbonItem as ApplicationMenuItem;
			if (applicationMenuItem != null)
			{
				RibbonItemCollection subItems = ((RibbonMenuItem)applicationMenuItem).Items;
				if (((Collection<RibbonItem>)subItems).Count > 0)
				{
					RibbonItem found = Module1.FindApplicationMenuItem(self, subItems, id);
					if (found != null)
					{
						return found;
					}
				}
			}
		}
		return null;
	}

	internal unsafe static void DestroyInfoCenterHostInstance()
	{
		if (Module1.infoCenterHost != null)
		{
			Module1.DestructInfoCenterHost(Module1.infoCenterHost);
			Module1.delete(Module1.infoCenterHost);
		}
		Module1.infoCenterHost = null;
	}

	internal unsafe static void* DeleteInfoCenterHost(InfoCenterHost* self, uint flags)
	{
		Module1.DestructInfoCenterHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static InfoCenterHost* GetInfoCenterHost()
	{
		return Module1.infoCenterHost;
	}

	internal unsafe static void DestructInfoCenterHost(InfoCenterHost* self)
	{
		InfoCenterImp* ptr = *(InfoCenterImp**)self;
		if (ptr != null)
		{
			Module1.DestructInfoCenterImp(ptr);
			Module1.delete(ptr);
		}
		*(InfoCenterImp**)self = null;
	}

	internal unsafe static void* DeleteInfoCenterImp(InfoCenterImp* self, uint flags)
	{
		Module1.DestructInfoCenterImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static HWND__* GetInfoCenterWindow(InfoCenterHost* self)
	{
		return Module1.GetInfoCenterWindow(*(InfoCenterImp**)self);
	}

	internal unsafe static void PrepareInfoCenter(InfoCenterHost* self)
	{
		InfoCenterImp* imp = *(InfoCenterImp**)self;
		if (imp != null)
		{
			Module1.PrepareInfoCenter(imp);
		}
	}

	/// <summary>
	/// Event handler that sets args.FullUrl to the same fixed address whatever the sender or
	/// request.
	/// </summary>
	internal static void OnRequestAuthorizedURL(object sender, RequestExchangeButtonUrlEventArgs args)
	{
		args.FullUrl = "http://apps.exchange.autodesk.com/SCFD/Home/Index";
	}

	/// <summary>
	/// Unsubscribes ButtonClickedEvent from the InfoCenter toolbar. Removing a handler that was
	/// never added has no effect.
	/// </summary>
	internal unsafe static void DestructInfoCenterImp(InfoCenterImp* self)
	{
		ComponentManager.InfoCenterToolBar.InfoToolbarButtonClicked -= Module1.ButtonClickedEvent;
	}

	internal unsafe static HWND__* GetInfoCenterWindow(InfoCenterImp* self)
	{
		return (HWND__*)ComponentManager.InfoCenterToolBarHost.Handle.ToPointer();
	}

	/// <summary>
	/// The index addresses the toolbar source's item collection. An index outside it throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	internal unsafe static void SetInfoCenterItemVisible(InfoCenterImp* self, int index, [MarshalAs(UnmanagedType.U1)] bool visible)
	{
		((Collection<RibbonItem>)ComponentManager.InfoCenterToolBar.Source.Items)[index].IsVisible = visible;
	}

	/// <summary>
	/// Runs the item at index 1 through the toolbar's Execute, then hides items 1 and 0. The
	/// toolbar source therefore needs at least two items.
	/// </summary>
	internal unsafe static void PrepareInfoCenter(InfoCenterImp* self)
	{
		InfoToolbar infoCenterToolBar = ComponentManager.InfoCenterToolBar;
		RibbonItem ribbonItem = ((Collection<RibbonItem>)infoCenterToolBar.Source.Items)[1];
		infoCenterToolBar.Execute(ribbonItem);
		Module1.SetInfoCenterItemVisible(self, 1, false);
		Module1.SetInfoCenterItemVisible(self, 0, false);
	}

	internal unsafe static char* wcsstr(char* _String, char* _SubStr)
	{
		return Module1.NativeWcsstr(_String, _SubStr);
	}

	internal unsafe static void DestroyQuickAccessToolBarHostInstance()
	{
		if (Module1.quickAccessToolBarHost != null)
		{
			Module1.DestructQuickAccessToolBarHost(Module1.quickAccessToolBarHost);
			Module1.delete(Module1.quickAccessToolBarHost);
		}
		Module1.quickAccessToolBarHost = null;
	}

	internal unsafe static void* DeleteQuickAccessToolBarHost(QuickAccessToolBarHost* self, uint flags)
	{
		Module1.DestructQuickAccessToolBarHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static QuickAccessToolBarHost* GetQuickAccessToolBarHost()
	{
		return Module1.quickAccessToolBarHost;
	}

	internal unsafe static QuickAccessToolBarHost* ConstructQuickAccessToolBarHost(QuickAccessToolBarHost* self)
	{
		*(QuickAccessToolBarImp**)self = null;
		// The implementation gets 8 bytes because its first field is used as a StringRoot:
		// DestructQuickAccessToolBarImp frees it, and the state load and save methods read the
		// file name from it. Failure handling follows the flag-and-finally pattern of
		// ConstructApplicationMenuHost.
		QuickAccessToolBarImp* ptr = (QuickAccessToolBarImp*)Module1.@new(8uL);
		bool flag = false;
		QuickAccessToolBarImp* ptr2;
		try
		{
			if (ptr != null)
			{
				ptr2 = Module1.ConstructQuickAccessToolBarImp(ptr);
				flag = true;
			}
			else
			{
				ptr2 = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr);
			}
		}
		*(QuickAccessToolBarImp**)self = ptr2;
		return self;
	}

	internal unsafe static void DestructQuickAccessToolBarHost(QuickAccessToolBarHost* self)
	{
		QuickAccessToolBarImp* ptr = *(QuickAccessToolBarImp**)self;
		if (ptr != null)
		{
			Module1.DestructQuickAccessToolBarImp(ptr);
			Module1.delete(ptr);
		}
	}

	internal unsafe static void* DeleteQuickAccessToolBarImp(QuickAccessToolBarImp* self, uint flags)
	{
		Module1.DestructQuickAccessToolBarImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Turns the native item host into its managed RibbonItem through arc and then aua before
	/// forwarding. Nothing happens when the implementation pointer is null.
	/// </summary>
	internal unsafe static void AddQuickAccessItem(QuickAccessToolBarHost* self, RibbonItemHost* item)
	{
		if (*(QuickAccessToolBarImp**)self != null)
		{
			Module1.AddQuickAccessItem(*(QuickAccessToolBarImp**)self, Module1.aua(Module1.arc(item)));
		}
	}

	internal unsafe static void AddQuickAccessSeparatorBefore(QuickAccessToolBarHost* self, RibbonItemHost* item)
	{
		if (*(QuickAccessToolBarImp**)self != null)
		{
			Module1.AddQuickAccessSeparatorBefore(*(QuickAccessToolBarImp**)self, Module1.aua(Module1.arc(item)));
		}
	}

	internal unsafe static void AddSaveShareButton(QuickAccessToolBarHost* self, char* text)
	{
		QuickAccessToolBarImp* imp = *(QuickAccessToolBarImp**)self;
		if (imp != null)
		{
			Module1.AddSaveShareButton(imp, text);
		}
	}

	internal unsafe static void SetupQuickAccessToolBar(QuickAccessToolBarHost* self)
	{
		QuickAccessToolBarImp* imp = *(QuickAccessToolBarImp**)self;
		if (imp != null)
		{
			Module1.SetupQuickAccessToolBar(imp);
		}
	}

	internal unsafe static void LoadQuickAccessState(QuickAccessToolBarHost* self)
	{
		QuickAccessToolBarImp* imp = *(QuickAccessToolBarImp**)self;
		if (imp != null)
		{
			Module1.LoadQuickAccessState(imp);
		}
	}

	internal unsafe static void SaveQuickAccessState(QuickAccessToolBarHost* self)
	{
		QuickAccessToolBarImp* imp = *(QuickAccessToolBarImp**)self;
		if (imp != null)
		{
			Module1.SaveQuickAccessState(imp);
		}
	}

	internal unsafe static void SetQuickAccessToolBarEnabled(QuickAccessToolBarHost* self, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
	{
		QuickAccessToolBarImp* imp = *(QuickAccessToolBarImp**)self;
		if (imp != null)
		{
			Module1.SetQuickAccessToolBarEnabled(imp, bEnabled);
		}
	}

	/// <summary>
	/// Reports false when there is no implementation, instead of reading the toolbar.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsQuickAccessToolBarEnabled(QuickAccessToolBarHost* self)
	{
		QuickAccessToolBarImp* imp = *(QuickAccessToolBarImp**)self;
		return imp != null && Module1.IsQuickAccessToolBarEnabled(imp);
	}

	internal unsafe static void DestructQuickAccessToolBarImp(QuickAccessToolBarImp* self)
	{
		Module1.FreeStringRoot((StringRoot*)self);
	}

	internal unsafe static void AddSaveShareButton(QuickAccessToolBarImp* self, char* text)
	{
		// DefaultCommands is set to a fixed flag combination before the button is added.
		ComponentManager.QuickAccessToolBar.DefaultCommands = (QuickAccessStandardCommands)7;
		RibbonButton ribbonButton = new RibbonButton();
		ribbonButton.Text = new string(text);
		ribbonButton.Id = "ID_SaveShareFile";
		BitmapImage bitmapImage = new BitmapImage();
		bitmapImage.BeginInit();
		// The icon is a pack resource loaded between BeginInit and EndInit. With ShowText false,
		// the button displays only the image.
		bitmapImage.UriSource = new Uri("pack://application:,,,/AirLookResources;component/QAT/AppMenu-SaveAs_Share_16.ico", UriKind.RelativeOrAbsolute);
		bitmapImage.EndInit();
		ribbonButton.Image = bitmapImage;
		ribbonButton.ShowImage = true;
		ribbonButton.ShowText = false;
		ComponentManager.QuickAccessToolBar.AddStandardItem(ribbonButton);
		ComponentManager.QuickAccessToolBar.IsShowMenuBarCommandVisible = false;
	}

	/// <summary>
	/// Clears the standard commands, then adds an options button whose text and description come
	/// from akm(..., 0) and an exit button with fixed English text. Both show only their icons. The
	/// menu-bar and below-ribbon commands are hidden afterwards.
	/// </summary>
	internal unsafe static void SetupQuickAccessToolBar(QuickAccessToolBarImp* self)
	{
		ComponentManager.QuickAccessToolBar.DefaultCommands = QuickAccessStandardCommands.None;
		RibbonButton ribbonButton = new RibbonButton();
		ribbonButton.Text = new string(Module1.akm(Module1.GetAirlookManager(), 0));
		ribbonButton.Id = "ID_Options";
		ribbonButton.Description = new string(Module1.akm(Module1.GetAirlookManager(), 0));
		BitmapImage bitmapImage = new BitmapImage();
		bitmapImage.BeginInit();
		bitmapImage.UriSource = new Uri("pack://application:,,,/AirLookResources;component/QAT/UJM_Options_16.ico", UriKind.RelativeOrAbsolute);
		bitmapImage.EndInit();
		ribbonButton.Image = bitmapImage;
		ribbonButton.ShowImage = true;
		ribbonButton.ShowText = false;
		ComponentManager.QuickAccessToolBar.AddStandardItem(ribbonButton);
		RibbonButton ribbonButton2 = new RibbonButton();
		ribbonButton2.Text = "Exit";
		ribbonButton2.Id = "ID_Exit";
		ribbonButton2.Description = "Exit";
		BitmapImage bitmapImage2 = new BitmapImage();
		bitmapImage2.BeginInit();
		bitmapImage2.UriSource = new Uri("pack://application:,,,/AirLookResources;component/QAT/UJM_Exit_16.ico", UriKind.RelativeOrAbsolute);
		bitmapImage2.EndInit();
		ribbonButton2.Image = bitmapImage2;
		ribbonButton2.ShowImage = true;
		ribbonButton2.ShowText = false;
		ComponentManager.QuickAccessToolBar.AddStandardItem(ribbonButton2);
		ComponentManager.QuickAccessToolBar.IsShowMenuBarCommandVisible = false;
		ComponentManager.QuickAccessToolBar.IsBelowRibbonCommandVisible = false;
	}

	internal unsafe static void AddQuickAccessItem(QuickAccessToolBarImp* self, RibbonItem item)
	{
		ComponentManager.QuickAccessToolBar.AddStandardItem(item);
	}

	internal unsafe static void AddQuickAccessSeparatorBefore(QuickAccessToolBarImp* self, RibbonItem item)
	{
		ComponentManager.QuickAccessToolBar.AddSeparatorBeforeItem(item);
	}

	/// <summary>
	/// Checks only the toolbar's top-level items, not nested ones, and returns the first item with
	/// a matching id, or null.
	/// </summary>
	internal unsafe static RibbonItem FindQuickAccessItem(QuickAccessToolBarImp* self, string id)
	{
		foreach (RibbonItem ribbonItem in (Collection<RibbonItem>)ComponentManager.QuickAccessToolBar.Items)
		{
			if (ribbonItem.Id == id)
			{
				return ribbonItem;
			}
		}
		return null;
	}

	internal unsafe static void LoadQuickAccessState(QuickAccessToolBarImp* self)
	{
		// The path joins the directory returned by aju for the airlook manager with the file name
		// held in the implementation's StringRoot.
		string path = new string(Module1.aju(Module1.GetAirlookManager())) + "\\" + Module1.GetStringRoot((StringRoot*)self);
		// Nothing is loaded when the state file is missing.
		if (File.Exists(path))
		{
			StreamReader streamReader = new StreamReader(path);
			string state = null;
			string line = streamReader.ReadLine();
			if (line != null)
			{
				// Lines are joined with no separator, so line breaks in the file are dropped. An
				// empty file leaves state null, and null is what LoadState receives.
				do
				{
					state += line;
					line = streamReader.ReadLine();
				}
				while (line != null);
			}
			streamReader.Close();
			ComponentManager.LoadState(state);
		}
	}

	/// <summary>
	/// Writes ComponentManager.SaveState to the same path LoadQuickAccessState reads. StreamWriter
	/// creates the file or replaces its existing contents.
	/// </summary>
	internal unsafe static void SaveQuickAccessState(QuickAccessToolBarImp* self)
	{
		string path = new string(Module1.aju(Module1.GetAirlookManager())) + "\\" + Module1.GetStringRoot((StringRoot*)self);
		string contents = ComponentManager.SaveState();
		StreamWriter streamWriter = new StreamWriter(path);
		streamWriter.Write(contents);
		streamWriter.Close();
	}

	internal unsafe static void SetQuickAccessToolBarEnabled(QuickAccessToolBarImp* self, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
	{
		ComponentManager.QuickAccessToolBar.IsEnabled = bEnabled;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsQuickAccessToolBarEnabled(QuickAccessToolBarImp* self)
	{
		return ComponentManager.QuickAccessToolBar.IsEnabled;
	}

	/// <summary>
	/// Root readers like this one take the 64-bit GCHandle value stored in the struct's first eight
	/// bytes and return its target. A root must be allocated before any Get or Set.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetStringRoot(StringRoot* self)
	{
		return (string)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place. The handle value in the struct does not
	/// change.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static StringRoot* SetStringRoot(StringRoot* self, string t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. Freeing again would read 0, and turning a zero IntPtr
	/// into a GCHandle throws.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeStringRoot(StringRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a normal, unpinned handle with no target yet. An object set later is kept alive
	/// until FreeStringRoot.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static StringRoot* AllocStringRoot(StringRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	internal unsafe static void* DeleteRibbonTabHost(RibbonTabHost* self, uint flags)
	{
		Module1.DestructRibbonTabHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Destroys and frees the ribbon bar implementation if there is one, then clears the field so
	/// later host calls see null and do nothing.
	/// </summary>
	internal unsafe static void DestructRibbonBarHost(RibbonBarHost* self)
	{
		RibbonBarImp* ptr = *(RibbonBarImp**)self;
		if (ptr != null)
		{
			Module1.DestructRibbonBarImp(ptr);
			Module1.delete(ptr);
		}
		*(RibbonBarImp**)self = null;
	}

	internal unsafe static void* DeleteRibbonBarImp(RibbonBarImp* self, uint flags)
	{
		Module1.DestructRibbonBarImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Returns false when there is no implementation, and otherwise the implementation's own
	/// result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LoadRibbonBar(RibbonBarHost* self, char* pszFile)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		return imp != null && Module1.LoadRibbonBar(imp, pszFile);
	}

	internal unsafe static HWND__* GetRibbonBarWindow(RibbonBarHost* self)
	{
		return Module1.GetRibbonBarWindow(*(RibbonBarImp**)self);
	}

	internal unsafe static void RefreshRibbonBar(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.RefreshRibbonBar(imp);
		}
	}

	internal unsafe static void SetRibbonBarParent(RibbonBarHost* self, HWND__* hWnd)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.SetRibbonBarParent(imp, hWnd);
		}
	}

	internal unsafe static void InitializeRibbonBar(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.InitializeRibbonBar(imp);
		}
	}

	internal unsafe static void ResizeRibbonBar(RibbonBarHost* self, int cx, int cy)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.ResizeRibbonBar(imp);
		}
	}

	/// <summary>
	/// Looks the tab up by id through the ribbon control. Casting to object makes the null test a
	/// plain reference comparison that ignores any == overload on the tab type.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasRibbonTab(RibbonBarHost* self, char* tabId)
	{
		string text = new string(tabId);
		return (object)Module1.GetRibbonControl(*(RibbonBarImp**)self).FindTab(text) != null;
	}

	internal unsafe static void ActivateRibbonTab(RibbonBarHost* self, char* tabId)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.ActivateRibbonTab(imp, tabId);
		}
	}

	/// <summary>
	/// Returns null when there is no implementation.
	/// </summary>
	internal unsafe static char* GetActiveRibbonTab(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		char* result;
		if (imp != null)
		{
			result = Module1.GetActiveRibbonTab(imp);
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal unsafe static void UpdateRibbonTab(RibbonBarHost* self, char* first, char* second)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.UpdateRibbonTab(imp, first, second);
		}
	}

	internal unsafe static void ApplyRibbonTab(RibbonBarHost* self, char* tabId)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.ApplyRibbonTab(imp, tabId);
		}
	}

	internal unsafe static void SetRibbonBarMode(RibbonBarHost* self, int mode)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.SetRibbonBarMode(imp, mode);
		}
	}

	/// <summary>
	/// Returns -1 when there is no implementation; every other value comes from the implementation.
	/// </summary>
	internal unsafe static int GetRibbonBarMode(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		int result;
		if (imp != null)
		{
			result = Module1.GetRibbonBarMode(imp);
		}
		else
		{
			result = -1;
		}
		return result;
	}

	internal unsafe static void ShowRibbonBar(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.ShowRibbonBar(imp);
		}
	}

	internal unsafe static void HideRibbonBar(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.HideRibbonBar(imp);
		}
	}

	internal unsafe static void UpdateRibbonBarLayout(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.UpdateRibbonBarLayout(imp);
		}
	}

	internal unsafe static void SetRibbonBarEnabled(RibbonBarHost* self, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		if (imp != null)
		{
			Module1.SetRibbonBarEnabled(imp, bEnabled);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsRibbonBarEnabled(RibbonBarHost* self)
	{
		RibbonBarImp* imp = *(RibbonBarImp**)self;
		return imp != null && Module1.IsRibbonBarEnabled(imp);
	}

	/// <summary>
	/// The implementation's first eight bytes are an HwndSourceRoot, and the result is that
	/// HwndSource's window handle.
	/// </summary>
	internal unsafe static HWND__* GetRibbonBarWindow(RibbonBarImp* self)
	{
		return (HWND__*)Module1.GetHwndSourceRoot((HwndSourceRoot*)self).Handle.ToPointer();
	}

	/// <summary>
	/// Queries the desktop device context for capability indices 88 and 90 into screenDpiX and
	/// screenDpiY, replacing a 0 result with 96. If GetDC returns null, the previous values stay.
	/// Once obtained, the context is released before returning.
	/// </summary>
	internal unsafe static void InitializeScreenDpi()
	{
		HDC__* ptr = Module1.GetDC(Module1.GetDesktopWindow());
		if (ptr != null)
		{
			Module1.screenDpiX = Module1.GetDeviceCaps(ptr, 88);
			if (Module1.screenDpiX == 0)
			{
				Module1.screenDpiX = 96;
			}
			Module1.screenDpiY = Module1.GetDeviceCaps(ptr, 90);
			if (Module1.screenDpiY == 0)
			{
				Module1.screenDpiY = 96;
			}
			Module1.ReleaseDC(Module1.GetDesktopWindow(), ptr);
		}
	}

	/// <summary>
	/// GetRibbonControlRoot and RibbonControlRootValue read the same handle target and return the
	/// same object.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CFDRibbonControl GetRibbonControlRoot(RibbonControlRoot* self)
	{
		return (CFDRibbonControl)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CFDRibbonControl RibbonControlRootValue(RibbonControlRoot* self)
	{
		return (CFDRibbonControl)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static RibbonControlRoot* SetRibbonControlRoot(RibbonControlRoot* self, CFDRibbonControl t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeRibbonControlRoot(RibbonControlRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static RibbonControlRoot* AllocRibbonControlRoot(RibbonControlRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static HwndSource GetHwndSourceRoot(HwndSourceRoot* self)
	{
		return (HwndSource)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static HwndSource HwndSourceRootValue(HwndSourceRoot* self)
	{
		return (HwndSource)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static HwndSourceRoot* SetHwndSourceRoot(HwndSourceRoot* self, HwndSource t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeHwndSourceRoot(HwndSourceRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static HwndSourceRoot* AllocHwndSourceRoot(HwndSourceRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static RibbonTab GetRibbonTabRoot(RibbonTabRoot* self)
	{
		return (RibbonTab)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static RibbonTabRoot* SetRibbonTabRoot(RibbonTabRoot* self, RibbonTab t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeRibbonTabRoot(RibbonTabRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Unlike the Alloc* helpers that start with no target, this one puts the given tab into the
	/// new handle at once.
	/// </summary>
	internal unsafe static RibbonTabRoot* AllocRibbonTabRoot(RibbonTabRoot* self, RibbonTab t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(long*)self = (long)intPtr;
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static RibbonItem GetRibbonItemRoot(RibbonItemRoot* self)
	{
		return (RibbonItem)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static RibbonItem RibbonItemRootValue(RibbonItemRoot* self)
	{
		return (RibbonItem)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeRibbonItemRoot(RibbonItemRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	internal unsafe static RibbonItemRoot* AllocRibbonItemRoot(RibbonItemRoot* self, RibbonItem t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(long*)self = (long)intPtr;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static RibbonItemRoot* SetRibbonItemRoot(RibbonItemRoot* self, RibbonItem t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	internal unsafe static StatusBarHost* ConstructStatusBarHost(StatusBarHost* self, HWND__* hWndApplicationStatusBar)
	{
		// The status bar implementation is a 1-byte object. The window handle is passed to
		// ConstructStatusBarImp, which keeps nothing.
		StatusBarImp* ptr = (StatusBarImp*)Module1.@new(1uL);
		bool flag = false;
		StatusBarImp* ptr2;
		try
		{
			if (ptr != null)
			{
				ptr2 = Module1.ConstructStatusBarImp(ptr, hWndApplicationStatusBar);
				flag = true;
			}
			else
			{
				ptr2 = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr);
			}
		}
		*(StatusBarImp**)self = ptr2;
		return self;
	}

	internal unsafe static void DestructStatusBarHost(StatusBarHost* self)
	{
		StatusBarImp* ptr = *(StatusBarImp**)self;
		if (ptr != null)
		{
			Module1.DestructStatusBarImp(ptr);
			Module1.delete(ptr);
		}
		*(StatusBarImp**)self = null;
	}

	internal unsafe static void* DeleteStatusBarImp(StatusBarImp* self, uint flags)
	{
		Module1.DestructStatusBarImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static StatusBarHost* GetStatusBarHost()
	{
		return Module1.statusBarHost;
	}

	internal unsafe static void* DeleteStatusBarHost(StatusBarHost* self, uint flags)
	{
		Module1.DestructStatusBarHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static StatusBarImp* ConstructStatusBarImp(StatusBarImp* self, HWND__* hWndApplicationStatusBar)
	{
		return self;
	}

	internal unsafe static void DestructStatusBarImp(StatusBarImp* self)
	{
	}

	internal unsafe static ToolTipHost* ConstructToolTipHost(ToolTipHost* self)
	{
		*(ToolTipImp**)self = null;
		// 8 bytes because the implementation's first field is a ToolTipRoot, which
		// DestructToolTipImp frees.
		ToolTipImp* ptr = (ToolTipImp*)Module1.@new(8uL);
		bool flag = false;
		ToolTipImp* ptr2;
		try
		{
			if (ptr != null)
			{
				ptr2 = Module1.ConstructToolTipImp(ptr);
				flag = true;
			}
			else
			{
				ptr2 = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr);
			}
		}
		*(ToolTipImp**)self = ptr2;
		return self;
	}

	internal unsafe static void DestructToolTipHost(ToolTipHost* self)
	{
		ToolTipImp* ptr = *(ToolTipImp**)self;
		if (ptr != null)
		{
			Module1.DestructToolTipImp(ptr);
			Module1.delete(ptr);
		}
		*(ToolTipImp**)self = null;
	}

	internal unsafe static void* DeleteToolTipImp(ToolTipImp* self, uint flags)
	{
		Module1.DestructToolTipImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void DestroyToolTipHostInstance()
	{
		if (Module1.toolTipHost != null)
		{
			Module1.DestructToolTipHost(Module1.toolTipHost);
			Module1.delete(Module1.toolTipHost);
		}
		Module1.toolTipHost = null;
	}

	internal unsafe static void* DeleteToolTipHost(ToolTipHost* self, uint flags)
	{
		Module1.DestructToolTipHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static ToolTipHost* GetToolTipHost()
	{
		return Module1.toolTipHost;
	}

	internal unsafe static void ShowToolTip(ToolTipHost* self, char* pszXamlFile, char* pszKey)
	{
		Module1.ShowToolTip(*(ToolTipImp**)self, pszXamlFile, pszKey);
	}

	internal unsafe static void CloseToolTip(ToolTipHost* self, [MarshalAs(UnmanagedType.U1)] bool bImmediately)
	{
		Module1.CloseToolTip(*(ToolTipImp**)self, bImmediately);
	}

	internal unsafe static void DestructToolTipImp(ToolTipImp* self)
	{
		Module1.FreeToolTipRoot((ToolTipRoot*)self);
	}

	/// <summary>
	/// Points the tooltip at a keyed entry of a XAML file given by URI, enables help and shows it.
	/// new Uri throws UriFormatException for a relative string.
	/// </summary>
	internal unsafe static void ShowToolTip(ToolTipImp* self, char* pszXamlFile, char* pszKey)
	{
		string contentKey = new string(pszKey);
		string uriString = new string(pszXamlFile);
		Module1.GetToolTipRoot((ToolTipRoot*)self).ContentSource = new UriKey(new Uri(uriString), contentKey);
		Module1.GetToolTipRoot((ToolTipRoot*)self).IsHelpEnabled = true;
		Module1.GetToolTipRoot((ToolTipRoot*)self).Show();
	}

	/// <summary>
	/// bImmediately is passed straight to ToolTip.Close.
	/// </summary>
	internal unsafe static void CloseToolTip(ToolTipImp* self, [MarshalAs(UnmanagedType.U1)] bool bImmediately)
	{
		Module1.GetToolTipRoot((ToolTipRoot*)self).Close(bImmediately);
	}

	[SecuritySafeCritical]
	internal unsafe static Autodesk.Internal.Windows.ToolTip GetToolTipRoot(ToolTipRoot* self)
	{
		return (Autodesk.Internal.Windows.ToolTip)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ToolTipRoot* SetToolTipRoot(ToolTipRoot* self, Autodesk.Internal.Windows.ToolTip t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeToolTipRoot(ToolTipRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ToolTipRoot* AllocToolTipRoot(ToolTipRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	internal unsafe static void DestructVaultHost(VaultHost* self)
	{
		vaultImp* ptr = *(vaultImp**)self;
		if (ptr != null)
		{
			Module1.DestructVaultImp(ptr);
			Module1.delete(ptr);
		}
		*(vaultImp**)self = null;
	}

	internal unsafe static void* DeleteVaultImp(vaultImp* self, uint flags)
	{
		Module1.DestructVaultImp(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static void DestroyVaultHostInstance()
	{
		if (Module1.vaultHost != null)
		{
			Module1.DestructVaultHost(Module1.vaultHost);
			Module1.delete(Module1.vaultHost);
		}
		Module1.vaultHost = null;
	}

	internal unsafe static void* DeleteVaultHost(VaultHost* self, uint flags)
	{
		Module1.DestructVaultHost(self);
		if ((flags & 1u) != 0u)
		{
			Module1.delete(self);
		}
		return self;
	}

	internal unsafe static VaultHost* GetVaultHost()
	{
		return Module1.vaultHost;
	}

	/// <summary>
	/// Vault host methods like this one forward without checking the implementation for null, so
	/// the host must hold a constructed implementation.
	/// </summary>
	internal unsafe static void VaultLogin(VaultHost* self)
	{
		Module1.VaultLogin(*(vaultImp**)self);
	}

	internal unsafe static void VaultLogout(VaultHost* self)
	{
		Module1.VaultLogout(*(vaultImp**)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVaultConnected(VaultHost* self)
	{
		return Module1.IsVaultConnected(*(vaultImp**)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVaultAvailable(VaultHost* self)
	{
		return Module1.IsVaultAvailable(*(vaultImp**)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UploadToVault(VaultHost* self, char* localPath, long targetFolderId, long referencedFileId, char* comment)
	{
		return Module1.UploadToVault(*(vaultImp**)self, localPath, targetFolderId, referencedFileId, comment);
	}

	internal unsafe static char* QueryVault(VaultHost* self, char* first, char** second, char* third)
	{
		return Module1.QueryVault(*(vaultImp**)self, first, second, third);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SelectVaultEntity(VaultHost* self, int type, long* id, char** value)
	{
		return Module1.SelectVaultEntity(*(vaultImp**)self, type, id, value);
	}

	internal unsafe static char* GetVaultInfo(VaultHost* self)
	{
		return Module1.GetVaultInfo(*(vaultImp**)self);
	}

	/// <summary>
	/// Returns the InfoCenter toolbar host's window handle, the same value GetInfoCenterWindow
	/// gives.
	/// </summary>
	internal unsafe static HWND__* GetVaultWindow(vaultImp* self)
	{
		return (HWND__*)ComponentManager.InfoCenterToolBarHost.Handle.ToPointer();
	}

	/// <summary>
	/// Works like VaultLogin but first sets AutoLoginMode to a fixed mode value. The login result,
	/// null or not, replaces the connection in the implementation's ConnectionRoot, and preferences
	/// are saved only when a connection came back.
	/// </summary>
	internal unsafe static void VaultAutoLogin(vaultImp* self)
	{
		LoginSettings loginSettings = new LoginSettings();
		loginSettings.AutoLoginMode = (LoginSettings.AutoLoginModeValues)3;
		object applicationConfiguration = FormsLibrary.ApplicationConfiguration;
		Module1.AssignConnectionRoot((ConnectionRoot*)self, VaultFormsLibrary.Login(loginSettings));
		if (Module1.ConnectionRootValue((ConnectionRoot*)self) != null)
		{
			FormsLibrary.ApplicationPreferences.Save();
		}
	}

	/// <summary>
	/// Shows the login with default settings. The result is stored as in VaultAutoLogin.
	/// </summary>
	internal unsafe static void VaultLogin(vaultImp* self)
	{
		LoginSettings loginSettings = new LoginSettings();
		object applicationConfiguration = FormsLibrary.ApplicationConfiguration;
		Module1.AssignConnectionRoot((ConnectionRoot*)self, VaultFormsLibrary.Login(loginSettings));
		if (Module1.ConnectionRootValue((ConnectionRoot*)self) != null)
		{
			FormsLibrary.ApplicationPreferences.Save();
		}
	}

	/// <summary>
	/// Logs out the current connection, then clears the root's target. The root stays allocated for
	/// a later login.
	/// </summary>
	internal unsafe static void VaultLogout(vaultImp* self)
	{
		VaultLibrary.ConnectionManager.LogOut(Module1.ConnectionRootValue((ConnectionRoot*)self));
		Module1.AssignConnectionRoot((ConnectionRoot*)self, (Connection)null);
	}

	/// <summary>
	/// Requires both a stored connection and its IsConnected flag. IsVaultAvailable applies the
	/// same test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVaultConnected(vaultImp* self)
	{
		return Module1.ConnectionRootValue((ConnectionRoot*)self) != null && Module1.GetConnectionRoot((ConnectionRoot*)self).IsConnected;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVaultEnabled(vaultImp* self)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVaultAvailable(vaultImp* self)
	{
		return Module1.ConnectionRootValue((ConnectionRoot*)self) != null && Module1.GetConnectionRoot((ConnectionRoot*)self).IsConnected;
	}

	/// <summary>
	/// Uploads a local file into a Vault folder. It checks in a new version when the folder already
	/// holds a file of the same name, and otherwise adds the file. It returns false with no message
	/// when not connected, and false after a message box when a later step throws.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UploadToVault(vaultImp* self, char* localPath, long targetFolderId, long referencedFileId, char* comment)
	{
		WebServices.FileAssocParam[] fileAssociations = null;
		FileIteration fileIteration = null;
		if (Module1.ConnectionRootValue((ConnectionRoot*)self) == null)
		{
			return false;
		}
		if (!Module1.GetConnectionRoot((ConnectionRoot*)self).IsConnected)
		{
			return false;
		}
		WebServices.Folder folder = null;
		try
		{
			folder = ((WebServices.DocumentServiceBase)Module1.GetConnectionRoot((ConnectionRoot*)self).WebServiceManager.DocumentService).GetFolderById(targetFolderId);
		}
		catch (SoapException)
		{
			// A SOAP fault for the requested folder falls back to folder id 1. If that call throws
			// too, the exception leaves this method, because sibling catch clauses do not cover an
			// exception raised inside a catch.
			folder = ((WebServices.DocumentServiceBase)Module1.GetConnectionRoot((ConnectionRoot*)self).WebServiceManager.DocumentService).GetFolderById(1L);
		}
		catch (Exception ex)
		{
			// Any other failure during the folder lookup is shown to the user and reported as
			// false.
			MessageBox.Show("Vault upload failed. " + ex.Message);
			return false;
		}
		string fileName = Path.GetFileName(new string(localPath));
		string commentText = new string(comment);
		WebServices.File[] folderFiles = ((WebServices.DocumentServiceBase)Module1.GetConnectionRoot((ConnectionRoot*)self).WebServiceManager.DocumentService).GetLatestFilesByFolderId(folder.Id, false);
		bool fileExists = false;
		long existingFileId = -1L;
		// Names are compared with ordinal, case-sensitive equality, and the loop does not stop
		// early, so with two matches the later file's id is kept. For example, folder files a.txt
		// and b.txt with a local path ending in b.txt set existingFileId to b.txt's id and take
		// the check-in branch.
		if (folderFiles != null && folderFiles.Length > 0)
		{
			for (int i = 0; i < folderFiles.Length; i++)
			{
				WebServices.File file = folderFiles[i];
				if (file.Name == fileName)
				{
					existingFileId = file.Id;
					fileExists = true;
				}
			}
		}
		try
		{
			// Builds one association from the uploaded file to referencedFileId, with the expected
			// path taken from that file's folder. A SOAP fault, such as for an unknown id, drops
			// the associations and the upload continues without them. Other exceptions are not
			// caught here.
			WebServices.File fileById = ((WebServices.DocumentServiceBase)Module1.GetConnectionRoot((ConnectionRoot*)self).WebServiceManager.DocumentService).GetFileById(referencedFileId);
			long folderId = fileById.FolderId;
			fileAssociations = new WebServices.FileAssocParam[]
			{
				new WebServices.FileAssocParam
				{
					CldFileId = fileById.Id,
					ExpectedVaultPath = ((WebServices.DocumentServiceBase)Module1.GetConnectionRoot((ConnectionRoot*)self).WebServiceManager.DocumentService).GetFolderById(folderId).FullName,
					RefId = "null",
					Source = "null",
					Typ = (WebServices.AssociationType)1
				}
			};
		}
		catch (SoapException)
		{
			fileAssociations = null;
		}
		FilePathAbsolute fileSystemPath = new FilePathAbsolute(new string(localPath));
		try
		{
			if (fileExists)
			{
				long[] iterationIds = new long[] { existingFileId };
				fileIteration = null;
				// The latest iteration for existingFileId is looked up and acquired with a fixed
				// acquisition option. The first acquisition result supplies the iteration that is
				// checked in.
				Module1.GetConnectionRoot((ConnectionRoot*)self).FileManager.GetLatestFilesByIterationIds(iterationIds).TryGetValue(existingFileId, out fileIteration);
				AcquireFilesSettings acquireFilesSettings = new AcquireFilesSettings(Module1.ConnectionRootValue((ConnectionRoot*)self), true);
				acquireFilesSettings.DefaultAcquisitionOption = (AcquireFilesSettings.AcquisitionOption)2;
				acquireFilesSettings.AddEntityToAcquire(fileIteration);
				IEnumerator enumerator = Module1.GetConnectionRoot((ConnectionRoot*)self).FileManager.AcquireFiles(acquireFilesSettings).FileResults.GetEnumerator();
				enumerator.MoveNext();
				fileIteration = ((FileAcquisitionResult)enumerator.Current).File;
				// The check-in keeps the file's existing classification and hidden flag, attaches
				// the comment and associations, and takes the content from the local path.
				fileIteration = Module1.GetConnectionRoot((ConnectionRoot*)self).FileManager.CheckinFile(fileIteration, commentText, false, fileAssociations, (WebServices.BOM)null, true, (string)null, fileIteration.FileClassification, fileIteration.IsHidden, fileSystemPath);
			}
			else
			{
				// A new file goes into the folder found above, which may be the fallback folder,
				// with the same comment and associations.
				VaultFolder vaultFolder = new VaultFolder(Module1.ConnectionRootValue((ConnectionRoot*)self), folder);
				Module1.GetConnectionRoot((ConnectionRoot*)self).FileManager.AddFile(vaultFolder, commentText, fileAssociations, (WebServices.BOM)null, 0, false, fileSystemPath);
			}
		}
		catch (Exception ex2)
		{
			MessageBox.Show("Vault upload failed. " + ex2.Message);
			return false;
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsVaultSupported(vaultImp* self)
	{
		return true;
	}

	/// <summary>
	/// Deletes vault.dat in the directory returned by aju, if the file exists.
	/// </summary>
	internal unsafe static void DeleteVaultCache(vaultImp* self)
	{
		string text = new string(Module1.aju(Module1.GetAirlookManager())) + "//vault.dat";
		if (File.Exists(text))
		{
			File.Delete(text);
		}
	}

	internal unsafe static void ResetVaultState(vaultImp* self)
	{
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeObjectRoot(ap* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ap* AllocObjectRoot(ap* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	/// <summary>
	/// The entity list root holds a List&lt;IEntity&gt; as its handle target and is read and
	/// replaced like the other roots.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static List<IEntity> GetEntityListRoot(EntityListRoot* self)
	{
		return (List<IEntity>)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static EntityListRoot* SetEntityListRoot(EntityListRoot* self, List<IEntity> t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeEntityListRoot(EntityListRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static EntityListRoot* AllocEntityListRoot(EntityListRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeObjectRoot(ar* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ar* AllocObjectRoot(ar* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	/// <summary>
	/// GetConnectionRoot and ConnectionRootValue do the same read. Both return null while the
	/// root's target is null, as after VaultLogout.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Connection GetConnectionRoot(ConnectionRoot* self)
	{
		return (Connection)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static Connection ConnectionRootValue(ConnectionRoot* self)
	{
		return (Connection)((GCHandle)new IntPtr(*(long*)self)).Target;
	}

	/// <summary>
	/// Copies the connection held by other into self's existing handle. The two roots keep separate
	/// handles that point to the same Connection.
	/// </summary>
	internal unsafe static ConnectionRoot* AssignConnectionRoot(ConnectionRoot* self, ConnectionRoot* other)
	{
		Connection connection = Module1.ConnectionRootValue(other);
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = connection;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ConnectionRoot* AssignConnectionRoot(ConnectionRoot* self, Connection t)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(long*)self);
		gchandle.Target = t;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeConnectionRoot(ConnectionRoot* self)
	{
		((GCHandle)new IntPtr(*(long*)self)).Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates the handle with t already as its target, instead of allocating it empty and
	/// setting the target later.
	/// </summary>
	internal unsafe static ConnectionRoot* AllocConnectionRoot(ConnectionRoot* self, Connection t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(long*)self = (long)intPtr;
		return self;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ConnectionRoot* AllocConnectionRoot(ConnectionRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)self = (long)intPtr;
		return self;
	}

	/// <summary>
	/// These helpers always throw. The nested form carries both the primary exception and the one
	/// raised during cleanup.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new b.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new b.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the module uninitializer. RegisterUnloadEvents passes OnDomainUnload
	/// through here.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// True only when __scrt_native_dllmain_reason is greater than 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return Module1.__scrt_native_dllmain_reason > 1u;
	}

	/// <summary>
	/// Keeps a boxed int alive and returns 0. It does nothing with the cookie.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int DoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when axk holds and abu is clear, or when axl holds, aca is clear and native startup is
	/// still uninitialized. OnNativeExit clears abu and aca again.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupNeeded()
	{
		return (Module1.axk() && !Module1.abu) || (Module1.axl() && !Module1.aca && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsModuleInitialized()
	{
		return Module1.moduleInitialized;
	}

	/// <summary>
	/// These Reset* helpers return each flag or progress field to its starting value: 0, false or
	/// progress_uninitialized.
	/// </summary>
	internal static void ResetAppDomainInitialized()
	{
		Module1.appDomainInitialized = 0;
	}

	internal static void ResetUnloadStarted()
	{
		Module1.unloadStarted = 0;
	}

	internal static void ResetDefaultDomainInitialized()
	{
		Module1.defaultDomainInitialized = false;
	}

	internal static void ResetNativeProgress()
	{
		Module1.nativeProgress = b.Progress.progress_uninitialized;
	}

	internal static void ResetProcessProgress()
	{
		Module1.processProgress = b.Progress.progress_uninitialized;
	}

	internal static void ResetAppDomainProgress()
	{
		Module1.appDomainProgress = b.Progress.progress_uninitialized;
	}

	internal static void ResetVtableProgress()
	{
		Module1.vtableProgress = b.Progress.progress_uninitialized;
	}

	/// <summary>
	/// Each phase stores its own failure message in the LanguageSupport's StringRoot before doing
	/// its work, so InitializeLanguageSupport's error path reports the phase that failed.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultDomain(b.LanguageSupport* self)
	{
		Module1.SetStringRoot((StringRoot*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.axo();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(b.LanguageSupport* self)
	{
		Module1.SetStringRoot((StringRoot*)self, "The C++ module failed to load during registration for the unload events.\n");
		Module1.RegisterModuleUninitializer(new EventHandler(Module1.OnDomainUnload));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback and clears abu. When abx is set, it also runs C runtime termination,
	/// marks native startup uninitialized and clears abx. aca is cleared in every case, and the
	/// result is always 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int OnNativeExit(void* cookie)
	{
		Module1._exit_callback();
		Module1.abu = false;
		if (Module1.abx)
		{
			Module1._cexit();
			Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			Module1.abx = false;
		}
		Module1.aca = false;
		return 0;
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnDomainUnload(object sender, EventArgs args)
	{
		// Only the first call after initialization gets in: Interlocked.Exchange returns the old
		// value, so a second unload sees 1 and skips the body.
		if (Module1.appDomainInitialized != 0 && Interlocked.Exchange(ref Module1.unloadStarted, 1) == 0)
		{
			// The decrement happens before the exit callback and its outcome is kept, so only the
			// call that brings moduleRefCount to 0 runs ayf. For example, with a count of 2 the
			// first unload goes to 1 and skips ayf.
			bool flag = Interlocked.Decrement(ref Module1.moduleRefCount) == 0;
			Module1.RunAppExitCallback();
			if (flag)
			{
				Module1.ayf();
			}
		}
	}

	/// <summary>
	/// Undoes the reference that InitializeLanguageSupport took, after a load failure. If this
	/// cleanup throws, the new exception is wrapped together with innerException; a throw that is
	/// not an Exception is wrapped with null as the nested part.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void CleanupAfterFailure(b.LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref Module1.moduleRefCount) == 0;
			Module1.RunAppExitCallback();
			if (flag)
			{
				Module1.ayf();
			}
		}
		catch (Exception nestedException)
		{
			Module1.ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			Module1.ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the StringRoot at the start of LanguageSupport that holds the current failure
	/// message. DestructLanguageSupport frees it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* self)
	{
		Module1.AllocStringRoot((StringRoot*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void DestructLanguageSupport(b.LanguageSupport* self)
	{
		Module1.FreeStringRoot((StringRoot*)self);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeLanguageSupport(b.LanguageSupport* self)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The generic message is in place before any work, so even an early failure has text
			// to report.
			Module1.SetStringRoot((StringRoot*)self, "The C++ module failed to load.\n");
			// The increment sits in the finally block of a constrained region so it cannot be cut
			// short, and flag records that it happened. The catch blocks undo it only in that
			// case.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.moduleRefCount);
				flag = true;
			}
			Module1.ayc(self);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				Module1.CleanupAfterFailure(self, ex);
			}
			// The rethrow uses whatever message the last phase stored, with the caught exception
			// as the inner one. A throw that is not an Exception gives a null inner exception.
			Module1.ThrowModuleLoadException(Module1.GetStringRoot((StringRoot*)self), ex);
		}
		catch
		{
			if (flag)
			{
				Module1.CleanupAfterFailure(self, null);
			}
			Module1.ThrowModuleLoadException(Module1.GetStringRoot((StringRoot*)self), null);
		}
	}

	/// <summary>
	/// Widens count to ulong and passes everything to the ulong overload.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		Module1.__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Returns the boxed GCHandle rebuilt from lockHandle, or null when no handle exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetLockHandle()
	{
		ValueType result;
		if (Module1.lockHandle != null)
		{
			result = (ValueType)GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle));
		}
		else
		{
			result = null;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetLockObject(object value)
	{
		Module1.lockHandle = null;
		Module1.AllocLockHandle(value);
	}

	/// <summary>
	/// True once a lock object exists. This only reads the lock object and never creates one.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		return Module1.GetLockObject() != null;
	}

	/// <summary>
	/// Creates the lock object on first use and restarts the count at 0, then counts this
	/// reference, so the first call leaves lockRefCount at 1.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		if (!Module1.IsLockCreated())
		{
			Module1.SetLockObject(new object());
			Module1.lockRefCount = 0;
		}
		Module1.lockRefCount++;
	}

	/// <summary>
	/// Frees the lock handle when the count returns to 0, so calls have to balance with AddLockRef.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLockRef()
	{
		Module1.lockRefCount--;
		if (Module1.lockRefCount == 0)
		{
			Module1.FreeLockHandle();
		}
	}

	/// <summary>
	/// Monitor-based lock on the shared lock object. EnterLock and ExitLock must pair up on the
	/// same thread, because Monitor.Exit throws for a thread that does not own the lock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(Module1.GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(Module1.GetLockObject());
	}

	/// <summary>
	/// Enters only when the lock object exists and reports whether it did. TryExitLock mirrors this
	/// for leaving.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (Module1.IsLockCreated())
		{
			Module1.EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (Module1.IsLockCreated())
		{
			Module1.ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference, creating the lock if needed, and reports whether a lock now exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AddLockRefAndCheck()
	{
		Module1.AddLockRef();
		return Module1.IsLockCreated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockRef()
	{
		Module1.ReleaseLockRef();
	}

	/// <summary>
	/// Creates the per-module exit list: 256 bytes of HGlobal memory, which hold 32 eight-byte
	/// function pointers. Begin and end both get the encoded start address, which marks the list
	/// empty. Returns 1 when the lock reference succeeded, otherwise 0 with nothing allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (Module1.AddLockRefAndCheck() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			Module1.__onexitbegin_m = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
			Module1.__onexitend_m = Module1.__onexitbegin_m;
			Module1.__exit_list_size_m = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain exit list, except that the result is 1 whether or not the lock
	/// reference succeeded.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (Module1.AddLockRefAndCheck() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Returns the handle of the module that defines b.ThisModule. ResolveMethodPointer resolves
	/// method tokens against this handle.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the incoming pointer value as a metadata method token, resolves it in this module and
	/// returns that method's native entry point.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)Module1.GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
	}
}
