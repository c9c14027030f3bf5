// Stand-in for ArcGIS Desktop: the base of the stand-in classes whose objects the add-in releases
// with Marshal.ReleaseComObject. `import` makes Mono treat their objects as COM objects; unlike a
// C# ComImport class, this one has a plain constructor body. It is a module of ESRI.ArcGIS.dll.
.assembly extern mscorlib { .publickeytoken = (B7 7A 5C 56 19 34 E0 89) .ver 4:0:0:0 }
.module ComObject.netmodule
.class public auto ansi abstract import ESRI.ArcGIS.ComObject extends [mscorlib]System.Object
{
  // Guid("3f5a2c1e-0000-4000-8000-000000000001")
  .custom instance void [mscorlib]System.Runtime.InteropServices.GuidAttribute::.ctor(string) = ( 01 00 24 33 66 35 61 32 63 31 65 2D 30 30 30 30 2D 34 30 30 30 2D 38 30 30 30 2D 30 30 30 30 30 30 30 30 30 30 30 31 00 00 )
  .method family hidebysig specialname rtspecialname instance void .ctor() cil managed
  {
    ldarg.0
    call instance void [mscorlib]System.Object::.ctor()
    ret
  }
}
