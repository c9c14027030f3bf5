#region Imported Namespaces

using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;

#endregion

namespace GalvaLin
{
	/// <summary>
	/// Asks for an AVL folder through DlgRepAvl, then gives each valid, visible layer a renderer
	/// read from the file in that folder named after the layer. The map's drawing and events are
	/// held back during the batch and released in a finally block, and the status bar shows
	/// progress.
	/// </summary>
	public class garranexRepAvl : ESRI.ArcGIS.Desktop.AddIns.Button
	{
		public garranexRepAvl()
		{
		}

		protected override void OnClick()
		{
      IMap pMap = ArcMap.Document.FocusMap;
      if (pMap.LayerCount <= 0)
      {
        return;
      }

      DlgRepAvl pForm = new DlgRepAvl();
      if (pForm.ShowDialog() == DialogResult.OK)
      {
         IStatusBar pSB = ArcMap.Application.StatusBar;
        pSB.set_Message(0, "正在设置图层样式...");
        pSB.ProgressAnimation.Show();
        pSB.PlayProgressAnimation(true);
        // Holding back drawing and events stops the map from redrawing after each renderer change;
        // the finally block releases both and refreshes even if rendering throws.
        pMap.DelayDrawing(true);
        pMap.DelayEvents(true);
        try
        {
          string pPathAVL = pForm.tbPathAvl.Text;
          RenderAllLayersAVL(pMap, pPathAVL);
        }
        finally
        {
          pMap.DelayEvents(false);
          pMap.DelayDrawing(false);
          ArcMap.Document.UpdateContents();
          ArcMap.Document.ActiveView.Refresh();
          pSB.PlayProgressAnimation(false);
          pSB.ProgressAnimation.Hide();
        }
        // This completion message is reached only when RenderAllLayersAVL returns without an
        // exception.
        pSB.set_Message(0, "完成样式配置");


      }
      // The form is disposed whether the user confirmed or cancelled.
      pForm.Dispose();

		}
    protected override void OnUpdate()
    {
      IMap pMap = ArcMap.Document.FocusMap;
      if (pMap.LayerCount > 0)
        Enabled = true;
      else
        Enabled = false;

    }
    #region AVL渲染方法
    private void RenderLayerWithAVL(IGeoFeatureLayer pGFLyr, string pathOfAVL)
    {
      IAVObjectConverter pObjectConverter = new AVObjectConverterClass();
      //获取图例 
      try
      {
        // The whole file is read, then objects are scanned until the first one with Type "Legend";
        // without one, the layer's renderer stays unchanged.
        pObjectConverter.ReadObjects(pathOfAVL);
        pObjectConverter.Reset();
        IAVObject pAvObjLegend = pObjectConverter.NextObject();
        while (pAvObjLegend != null && pAvObjLegend.Type != "Legend")
        { 
          pAvObjLegend = pObjectConverter.NextObject();
        }
        if (pAvObjLegend != null)
        {
          IFeatureRenderer fRenderer;
          fRenderer = pObjectConverter.ConvertLegend(pAvObjLegend);
          pGFLyr.Renderer = fRenderer;
        }


      }
      catch (Exception err)
      {
        // Errors are shown and swallowed, so the batch goes on to the next layer.
        MessageBox.Show(err.Message);
        return;
      }
      finally
      {
        // The converter is released in every path.
        Marshal.ReleaseComObject(pObjectConverter);
      }
    }
    //批量处理
    private void RenderAllLayersAVL(IMap pMap, string pathOfAVL)
    {
      UID pUID = new UIDClass();
      pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
      int ncount = 0;
      IEnumLayer pEnumLayer = pMap.get_Layers(pUID, true);
      pEnumLayer.Reset();
      ILayer layer = null;
 
      while ((layer = pEnumLayer.Next()) != null)
      {
        IGeoFeatureLayer pGeoLayer = layer as IGeoFeatureLayer;
        if (pGeoLayer.Valid && pGeoLayer.Visible)
        {
          // A folder C:\avl and a layer named Roads give C:\avl\Roads.AVL.
          string pName = pathOfAVL + "\\" + pGeoLayer.Name + ".AVL";
          if (File.Exists(pName))
          {
            RenderLayerWithAVL(pGeoLayer, pName);
            // The count grows for every matching file found, even if it holds no legend or fails
            // to load.
            ncount++;
          }
        }
      }
      if (ncount == 0)
        MessageBox.Show("所有可见图层均未发现匹配AVL图例文件！", "Avl符号化", MessageBoxButtons.OK, MessageBoxIcon.Information);

    }

    #endregion

	}

}
