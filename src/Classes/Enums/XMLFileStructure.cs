/*
 * Defines the XML file structure versions as shared instances keyed by integer id and resolves a
 * stored id back to its instance. The ids run from 1 to 8 and then jump to 50 and 51, so the set
 * is not contiguous.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using System;

namespace calvalor.SDK.SEPA.Classes.Enums
{
   [SDKEnumClass(null, false)]
   public class XMLFileStructure : EnumIntBase
   {
      [SDKIgnore]
      public XMLFileStructure(int id, string name) : base(id, name) { }
      /// <summary>
      /// Each case must match the id given to a property below; 9 through 49 have no case, so 9
      /// throws ArgumentOutOfRangeException, just as 0 or 52 do.
      /// </summary>
      [SDKIgnore]
      internal static XMLFileStructure GetFromInt(int id)
      {
         return id switch
         {
            1 => XMLFileStructure.version1,
            2 => XMLFileStructure.version2,
            3 => XMLFileStructure.version3,
            4 => XMLFileStructure.version4,
            5 => XMLFileStructure.version5,
            6 => XMLFileStructure.version6,
            7 => XMLFileStructure.version7,
            8 => XMLFileStructure.version8,
            50 => XMLFileStructure.version50,
            51 => XMLFileStructure.version51,
            _ => throw new ArgumentOutOfRangeException(),
         };
      }
      public static XMLFileStructure version1 { get; } = new XMLFileStructure(1, "Version1");
      public static XMLFileStructure version2 { get; } = new XMLFileStructure(2, "Version2");
      public static XMLFileStructure version3 { get; } = new XMLFileStructure(3, "Version3");
      public static XMLFileStructure version4 { get; } = new XMLFileStructure(4, "Version4");
      public static XMLFileStructure version5 { get; } = new XMLFileStructure(5, "Version5");
      public static XMLFileStructure version6 { get; } = new XMLFileStructure(6, "Version6");
      public static XMLFileStructure version7 { get; } = new XMLFileStructure(7, "Version7");
      public static XMLFileStructure version8 { get; } = new XMLFileStructure(8, "Version8");
      /// <summary>
      /// A new member needs both a property here and a matching case in GetFromInt, or GetFromInt
      /// will reject its id.
      /// </summary>
      public static XMLFileStructure version50 { get; } = new XMLFileStructure(50, "Version50");
      public static XMLFileStructure version51 { get; } = new XMLFileStructure(51, "Version51");
   }
}
