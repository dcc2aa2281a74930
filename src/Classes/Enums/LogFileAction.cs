/*
 * Defines a closed set of four log file actions, each a shared instance with an integer id and a
 * name, and turns a stored id back into its instance through GetFromInt.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using System;

namespace calvalor.SDK.SEPA.Classes.Enums
{
   [SDKEnumClass(null, false)]
   public class LogFileAction : EnumIntBase
   {
      [SDKIgnore]
      public LogFileAction(int id, string name) : base(id, name) { }
      /// <summary>
      /// Returns the shared instance for an id, so 2 yields appendFile; any id outside 1 to 4, such
      /// as 0, throws ArgumentOutOfRangeException.
      /// </summary>
      [SDKIgnore]
      internal static LogFileAction GetFromInt(int id)
      {
         return id switch
         {
            1 => LogFileAction.newFile,
            2 => LogFileAction.appendFile,
            3 => LogFileAction.closeFileTemporarily,
            4 => LogFileAction.closeFile,
            _ => throw new ArgumentOutOfRangeException(),
         };
      }
      public static LogFileAction newFile { get; } = new LogFileAction(1, "NewFile");
      public static LogFileAction appendFile { get; } = new LogFileAction(2, "AppendFile");
      public static LogFileAction closeFileTemporarily { get; } = new LogFileAction(3, "closeFileTemporarily");
      public static LogFileAction closeFile { get; } = new LogFileAction(4, "closeFile");
   }
}
