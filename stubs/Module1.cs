// Stand-in for the native module that acStatus calls: the C runtime's memory and string copies,
// and the allocation of the native status record. It is not the native library.
namespace DaldaTra
{
  using System.Runtime.InteropServices;

  /// <summary>
  /// The native status record, by size only: acStatus reads its fields at fixed byte offsets.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 33328)]
  internal struct tagStatus
  {
  }

  internal static class Module1
  {
    private const int ERANGE = 34;

    internal unsafe static void* malloc(uint size)
    {
      return NativeMemory.Alloc(size);
    }
    internal unsafe static void free(void* ptr)
    {
      NativeMemory.Free(ptr);
    }
    internal unsafe static int strcpy_s(sbyte* dest, uint size, sbyte* src)
    {
      return CopyString(dest, size, src);
    }
    internal unsafe static int wcscpy_s(char* dest, uint size, char* src)
    {
      return CopyString(dest, size, src);
    }
    /// <summary>
    /// Copies src with its terminator when it fits in size elements; else empties dest and returns
    /// ERANGE. Never writes past dest[size - 1].
    /// </summary>
    private unsafe static int CopyString<T>(T* dest, uint size, T* src) where T : unmanaged, System.IEquatable<T>
    {
      uint len = 0;
      while (!src[len].Equals(default(T))) {
        len++;
      }
      if (len >= size) {
        if (size > 0) {
          dest[0] = default(T);
        }
        return ERANGE;
      }
      for (uint i = 0; i <= len; i++) {
        dest[i] = src[i];
      }
      return 0;
    }
    internal unsafe static void* CreateStatusObject()
    {
      return NativeMemory.AllocZeroed((nuint)sizeof(tagStatus));
    }
    internal unsafe static void DestroyStatusObject(void* status)
    {
      NativeMemory.Free(status);
    }
  }
}
