using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Framework;

namespace GalvaLin
{
    /// <summary>
    /// The ArcMap application and its document, as ArcMap hands them to the add-in's startup object.
    /// </summary>
    internal static class ArcMap
    {
        public static IApplication Application { get; set; }

        public static IMxDocument Document
        {
            get { return (IMxDocument)Application.Document; }
        }
    }

    /// <summary>
    /// The add-in's startup object: ArcMap creates it when it loads the add-in and hands it the
    /// application.
    /// </summary>
    public class GalvaLinAddIn : AddInEntryPoint
    {
        protected override void Initialize(object hook)
        {
            ArcMap.Application = (IApplication)hook;
        }
    }
}
