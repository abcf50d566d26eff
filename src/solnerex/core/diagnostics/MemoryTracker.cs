using System;
using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.diagnostics
{
    /// <summary>
    /// Reads heap figures from the Java Runtime through Unity's Android bridge; the static
    /// constructor fetches the Runtime once and every call reuses it.
    /// </summary>
    public class MemoryTracker
    {
        #region Members
        static AndroidJavaObject runtimeSingleton;
        #endregion

        #region Constructor

        static MemoryTracker()
        {
            // The class handle is disposed right after the lookup; only the returned Runtime
            // object is kept.
            using (AndroidJavaClass rt = new AndroidJavaClass("java.lang.Runtime"))
            {
                runtimeSingleton = rt.CallStatic<AndroidJavaObject>("getRuntime");
            }
        }

        #endregion

        #region Static Properties

        static public ulong GetCurrentMemoryUsage()
        {
            long freemem = runtimeSingleton.Call<long>("freeMemory");
            long totalmem = runtimeSingleton.Call<long>("totalMemory");

            // Nearly all of the memory in the Java heap (and thus reported by freeMemory()) 
            // is actually unused, because the garbage collector hasn't bothered to clean up 
            // eventually-unreachable objects. All we're pretty much reporting via this mechanism 
            // is the amount of uninitialized heap, not the amount actually in use by unused objects.
            // 
            // To get some measure of the memory actually in use, we want to add in the amount 
            // of memory that could become unused if the garbage collector runs.
            totalmem += System.GC.GetTotalMemory(false); 

            // Example: totalMemory 64 MB plus managed 10 MB, minus freeMemory 20 MB, gives 54 MB.
            return (ulong)(totalmem - freemem);
        }
        static ulong GetFreeMemory()
        {
            long maxMemory = runtimeSingleton.Call<long>("maxMemory");
            long totalmem = runtimeSingleton.Call<long>("totalMemory");
            // Headroom the heap can still grow into, e.g. maxMemory 256 MB minus totalMemory 64 MB
            // gives 192 MB.
            return (ulong)(maxMemory - totalmem);
        }

        #endregion

        #region Properties

        //http://stackoverflow.com/questions/13665580/java-runtimegetruntime-totalmemory-is-not-free
        public ulong CurrentMemoryUsage { get; private set; }
        public ulong FreeMemory { get; private set; }

        public ulong MinMemoryUsage { get; private set; }
        public ulong MaxMemoryUsage { get; private set; }

        #endregion

        #region Methods

        // call this back any time we want to update the recorded memory
        public void UpdateMemory()
        {
            CurrentMemoryUsage = MemoryTracker.GetCurrentMemoryUsage();
            FreeMemory = MemoryTracker.GetFreeMemory();

            // Zero means no sample yet, also after Reset, so the first reading always becomes the
            // minimum.
            if (CurrentMemoryUsage < MinMemoryUsage || MinMemoryUsage == 0)
                MinMemoryUsage = CurrentMemoryUsage;

            if (CurrentMemoryUsage > MaxMemoryUsage)
                MaxMemoryUsage = CurrentMemoryUsage;
        }
        /// <summary>
        /// Clears all marks so the next UpdateMemory starts a fresh low and high range.
        /// </summary>
        public void Reset()
        {
            CurrentMemoryUsage = 0;
            FreeMemory = 0;
            MinMemoryUsage = 0;
            MaxMemoryUsage = 0;
        }

        #endregion

    }

}
