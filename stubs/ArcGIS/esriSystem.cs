// Stand-in for ArcGIS Desktop: ESRI.ArcGIS.esriSystem and ESRI.ArcGIS (RuntimeManager), the parts
// the add-in uses, plus the registration that makes released stand-in objects COM objects to Mono.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ESRI.ArcGIS
{
    public static class RuntimeManager
    {
        public static RuntimeInfo ActiveRuntime { get { return new RuntimeInfo(); } }
    }

    public class RuntimeInfo
    {
        /// <summary>The stand-in's own folder, ending in a separator; it holds Styles/ESRI.Style.</summary>
        public string Path
        {
            get { return System.IO.Path.GetDirectoryName(typeof(RuntimeInfo).Assembly.Location) + System.IO.Path.DirectorySeparatorChar; }
        }
    }

    /// <summary>
    /// Called from the static constructor of each class derived from ComObject: its objects are
    /// then created with a COM identity of their own, so Marshal.ReleaseComObject accepts them.
    /// </summary>
    internal static class ComRegistration
    {
        internal static void Register()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(outer => Marshal.GetIUnknownForObject(new object()));
        }
    }
}

namespace ESRI.ArcGIS.esriSystem
{
    public interface IUID
    {
        object Value { get; set; }
    }

    public interface UID : IUID
    {
    }

    public class UIDClass : UID
    {
        public object Value { get; set; }
    }

    public interface IClone
    {
        IClone Clone();
    }

    public interface IAnimationProgressor
    {
        void Show();
        void Hide();
        void Play(int startFrame, int endFrame, int frameRate);
        void Stop();
    }

    public interface IStatusBar
    {
        void set_Message(int pane, string message);
        IAnimationProgressor ProgressAnimation { get; }
        void PlayProgressAnimation(bool play);
    }

    public interface IStepProgressor
    {
        int MinRange { get; set; }
        int MaxRange { get; set; }
        int StepValue { get; set; }
        void Step();
    }

    public interface ITrackCancel
    {
        void Cancel();
    }

    public class CancelTrackerClass : ITrackCancel
    {
        public void Cancel() { throw new NotSupportedException(); }
    }
}
