/*
 * Defines four log content values whose ids are powers of two, and lets callers join several of
 * them into one value through Flags, which builds it with a private constructor on the base type.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using System;
using System.Collections;

namespace calvalor.SDK.SEPA.Classes.Enums
{
   [SDKEnumClass(null, true)]
   public class LogFileContent : EnumIntBase
   {
      [SDKIgnore]
      public LogFileContent(int id, string name) : base(id, name) { }

      /// <summary>
      /// A null list yields null rather than an empty value; otherwise the items are converted to a
      /// LogFileContent array and passed to the base constructor.
      /// </summary>
      public static LogFileContent Flags([SDKParam(typeof(LogFileContent[]), IsParam = true)] IList flags)
      {
         if(flags == null)
         {
            return null;
         }
         return new LogFileContent(flags.ToArray<LogFileContent>());
      }

      private LogFileContent(EnumIntBase[] flags) : base(flags) { }

      /// <summary>
      /// Only single ids are mapped here, so an id of 3 has no case and throws
      /// ArgumentOutOfRangeException, as does 0.
      /// </summary>
      [SDKIgnore]
      internal static LogFileContent GetFromInt(int id)
      {
         return id switch
         {
            1 => LogFileContent.information,
            2 => LogFileContent.hints,
            4 => LogFileContent.error,
            8 => LogFileContent.showMessageBox,
            _ => throw new ArgumentOutOfRangeException(),
         };
      }
      public static LogFileContent information { get; } = new LogFileContent(1, "Information");
      public static LogFileContent hints { get; } = new LogFileContent(2, "Hinweise");
      public static LogFileContent error { get; } = new LogFileContent(4, "Error");
      public static LogFileContent showMessageBox { get; } = new LogFileContent(8, "ShowMessageBox");
   }
}
