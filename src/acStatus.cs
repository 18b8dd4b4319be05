/*
 * Wraps one native status object that Module1.CreateStatusObject allocates and exposes its fields
 * by reading and writing at fixed byte offsets from the pointer. Strings are null-terminated
 * UTF-16 text at byte offsets 0, 8192, 16384 and 24576, and integers sit from 33292 onward.
 * Dispose or the finalizer destroys the native object and nulls the pointer, after which every
 * accessor throws. The static marshaling helpers return malloc-allocated copies that the caller
 * must release with Module1.free.
 */
namespace DaldaTra
{
  using System.Runtime.InteropServices;
  
  public class acStatus : System.IDisposable
  {
    /// <summary>
    /// Holds the native object until InternalDispose sets it to null; every accessor checks it
    /// first.
    /// </summary>
    protected unsafe void* m_status;
    protected System.String no_native_object;
    public unsafe acStatus()
    {
      no_native_object = "The native status object has been released.";
      m_status = Module1.CreateStatusObject();
    }
    ~acStatus()
    {
      // Finalizer path, so the native object is still released if Dispose was never called.
      Dispose(false);
    }
    internal unsafe void* GetNativeObject()
    {
      if (m_status == null) {
        throw new System.Exception(no_native_object);
      }
      return m_status;
    }
    #region helper methods for internal marshaling
    /// <summary>
    /// Converts to ANSI in HGlobal memory, counts up to the terminator, copies into a malloc buffer
    /// and frees the HGlobal copy; for "abc", locLen is 4 including the terminator. Returns null on
    /// ArgumentException or OutOfMemoryException.
    /// </summary>
    internal unsafe static sbyte* MarshalStringA(System.String key)
    {
      try {
        System.IntPtr keyPtr = Marshal.StringToHGlobalAnsi(key);
        sbyte* key2 = (sbyte*)keyPtr.ToPointer();
        sbyte* locEnd = key2;
        while (*locEnd != 0) {
          locEnd++;
        }
        uint locLen = (uint)(locEnd - key2 + 1);
        sbyte* retPtr = (sbyte*)Module1.malloc(locLen);
        Module1.strcpy_s(retPtr, locLen, key2);
        Marshal.FreeHGlobal(keyPtr);
        return retPtr;
      }
      catch (System.ArgumentException) {
      }
      catch (System.OutOfMemoryException) {
      }
      return null;
    }
    /// <summary>
    /// UTF-16 counterpart: for "abc", locLen is 4 characters, so malloc gets 4 &lt;&lt; 1 = 8
    /// bytes, while wcscpy_s takes the size in characters.
    /// </summary>
    internal unsafe static char* MarshalStringW(System.String key)
    {
      try {
        System.IntPtr keyPtr = Marshal.StringToHGlobalUni(key);
        char* key2 = (char*)keyPtr.ToPointer();
        char* locEnd = key2;
        while (*locEnd != 0) {
          locEnd++;
        }
        uint locLen = (uint)(locEnd - key2 + 1);
        char* retPtr = (char*)Module1.malloc(locLen << 1);
        Module1.wcscpy_s(retPtr, locLen, key2);
        Marshal.FreeHGlobal(keyPtr);
        return retPtr;
      }
      catch (System.ArgumentException) {
      }
      catch (System.OutOfMemoryException) {
      }
      return null;
    }
    internal unsafe static char* MarshalString(System.String key)
    {
      return MarshalStringW( key );
    }
    #endregion
    private void DisposeNative()
    {
      InternalDispose();
    }
    private unsafe void InternalDispose()
    {
      // Nulling the pointer makes a second call, such as the finalizer after Dispose, do nothing.
      if (m_status != null) {
        Module1.DestroyStatusObject(m_status);
        m_status = null;
      }
    }
    public unsafe int Code
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        return *(int*)((byte*)m_status + 33292);
      }
    }
    public unsafe bool log
    {
	  [return: MarshalAs(UnmanagedType.U1)]
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        // Stored as an int: any positive value reads as true, and the setter writes only 1 or 0.
        return *(int*)((byte*)m_status + 33324) > 0;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        *(int*)((byte*)m_status + 33324) = value?1:0;
      }
    }
    public unsafe System.String Message
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        // Message occupies the start of the native object.
        return new System.String((char*)m_status);
      }
      set {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        char* str = MarshalStringW(value);
        if (str != null) {
          // A limit of 4096 characters is 8192 bytes, which ends exactly where ComputerID begins.
          Module1.wcscpy_s((char*)m_status, 4096, str);
        }
        else {
          *(char*)m_status = '\0';
        }
        // Releases the copy made by MarshalStringW.
        Module1.free(str);
      }
    }
    public unsafe DaldaTra.Authorizer2Products AuthorizedProduct
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        // The int is cast without a range check, so values outside Authorizer2Products pass
        // through unchanged.
        return (DaldaTra.Authorizer2Products)(*(int*)((byte*)m_status + 33296));
      }
      set {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        *(int*)((byte*)m_status + 33296) = (int)value;
      }
    }
    public unsafe int EvaluationDaysLeft
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        return *(int*)((byte*)m_status + 33300);
      }
    }
    public unsafe int EvaluationDaysTotal
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        return *(int*)((byte*)m_status + 33304);
      }
    }
    public unsafe System.String ComputerID
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        // Byte offset 8192 is 4096 characters past Message.
        return new System.String((char*)((byte*)m_status + 8192));
      }
    }
    public unsafe System.String ActivationCode
    {
      get {
        if (m_status == null) {
          throw new System.Exception(no_native_object);
        }
        return new System.String((char*)((byte*)m_status + 16384));
      }
    }

    public unsafe System.String Ticket
    {
      get
      {
        if (m_status == null)
        {
          throw new System.Exception(no_native_object);
        }
        return new System.String((char*)((byte*)m_status + 24576));
      }
    }
    #region IDisposable Support
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      InternalDispose();
    }
    public void Dispose()
    {
      Dispose(true);
      // The native object is already gone, so the finalizer is not needed.
      System.GC.SuppressFinalize(this);
    }
    #endregion
  }
}
