using ESRI.ArcGIS.Display;

namespace GalvaLin
{
    /// <summary>
    /// 共享设置：the values the dialogs read when they open and write back on OK. They last while
    /// ArcMap runs; nothing is saved. Field names start at their text boxes' designer defaults.
    /// </summary>
    public static class pubMap
    {
        public static ITextSymbol Symbol_pDefAnno;
        public static string Field_LabelOfAnno = "LANTEREX_LABEL";
        public static string Field_AlignOfAnno = "LANTEREX_ALIGN";
        public static string Field_AngleOfAnno = "LANTEREX_ANGLE";

        public static string Symbol_pDefRep;
        public static string Field_CodeOfRep = "LANTEREX_SYMBOL";
        public static string Field_AngleOfRep = "LANTEREX_ANGLE";
        public static string Field_StyleOfRep = "LANTEREX_STYLE";
    }
}
