// Stand-in for UnityEngine.Profiler (Unity 4.6): memory figures in bytes, taken from the .NET garbage collector.
namespace UnityEngine
{
    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory() { return Bytes(System.GC.GetTotalMemory(false)); }

        public static uint GetTotalReservedMemory()
        {
            return Bytes(System.Math.Max(System.GC.GetGCMemoryInfo().TotalCommittedBytes, System.GC.GetTotalMemory(false)));
        }

        public static uint GetTotalUnusedReservedMemory()
        {
            uint reserved = GetTotalReservedMemory(), used = GetTotalAllocatedMemory();
            return reserved > used ? reserved - used : 0;
        }

        static uint Bytes(long n) { return (uint)System.Math.Min(n, uint.MaxValue); }
    }
}
