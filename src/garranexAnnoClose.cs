#region Imported Namespaces

using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DisplayUI;
using ESRI.ArcGIS.Geodatabase;

#endregion

namespace GalvaLin
{
	/// <summary>
	/// Turns off label display on every valid, visible feature layer in the focus map, including
	/// layers inside group layers, and then redraws the view. OnUpdate enables the button only
	/// while the map has at least one layer.
	/// </summary>
	public class garranexAnnoClose : ESRI.ArcGIS.Desktop.AddIns.Button
	{
		public garranexAnnoClose()
		{
		}

		protected override void OnClick()
		{
		  IMap map = ArcMap.Document.FocusMap;
      IEnumLayer pEnumLayer = map.get_Layers(null, true);
      // The enumerator is reset before Next so the walk starts at the first layer.
      pEnumLayer.Reset();
      ILayer layer = null;
      while ((layer = pEnumLayer.Next()) != null)
      {
        if (layer is IGeoFeatureLayer)
        {
          IGeoFeatureLayer pGeoLayer = layer as IGeoFeatureLayer;
          // Invalid or hidden layers are skipped, so they keep their current label setting.
          if (pGeoLayer.Valid && pGeoLayer.Visible)
          {
            pGeoLayer.DisplayAnnotation = false;
          }
        }
      }

      // The redraw makes the removed labels disappear from the view.
      ArcMap.Document.ActiveView.Refresh();
		}
    void DeleteAnnotationLayers()
    {
      IMap map = ArcMap.Document.FocusMap;
      try
      {
        IEnumLayer pEnumLayer = map.get_Layers(null, true);
        pEnumLayer.Reset();
        ILayer layer = null;
        while ((layer = pEnumLayer.Next()) != null)
        {
          if (layer is IFeatureLayer)
          {
            IFeatureLayer pFLayer = (IFeatureLayer)layer;
            if (pFLayer != null)
            {
              IFeatureClass pFClass = pFLayer.FeatureClass;
              if (pFClass.FeatureType == esriFeatureType.esriFTAnnotation)
              {
                IEnumRelationshipClass pEnumRelationShip = pFClass.get_RelationshipClasses(esriRelRole.esriRelRoleDestination);
                pEnumRelationShip.Reset();
                IRelationshipClass pRelationShip = pEnumRelationShip.Next();
                if (pRelationShip != null)
                {
                  IObjectClass pObjClass = pRelationShip.OriginClass;
                  IDataset pDataset = pObjClass as IDataset;
                  pDataset.Delete();
                }
              }
            }
          }
        }
        ArcMap.Document.ActiveView.Refresh();

      }
      catch (Exception err)
      {
        MessageBox.Show(err.Message);
      }
    }
    protected override void OnUpdate()
    {
      IMap map = ArcMap.Document.FocusMap;
      if (map.LayerCount > 0)
        Enabled = true;
      else
        Enabled = false;

    }
	}

}
