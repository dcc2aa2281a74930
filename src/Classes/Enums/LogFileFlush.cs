/*
 * Defines three flush choices for log output as shared instances with ids 0 to 2, and turns a
 * stored id back into its instance.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using System;

namespace calvalor.SDK.SEPA.Classes.Enums
{
   [SDKEnumClass(null, false)]
   public class LogFileFlush : EnumIntBase
   {
      [SDKIgnore]
      public LogFileFlush(int id, string name) : base(id, name) { }
      /// <summary>
      /// Unlike the other sets here, 0 is a valid id and yields noFurtherAction; 3 or any negative
      /// id throws ArgumentOutOfRangeException.
      /// </summary>
      [SDKIgnore]
      internal static LogFileFlush GetFromInt(int id)
      {
         return id switch
         {
            0 => LogFileFlush.noFurtherAction,
            1 => LogFileFlush.flush,
            2 => LogFileFlush.flushAndReopen,
            _ => throw new ArgumentOutOfRangeException(),
         };
      }
      public static LogFileFlush noFurtherAction { get; } = new LogFileFlush(0, "NoFurtherAction");
      public static LogFileFlush flush { get; } = new LogFileFlush(1, "Flush");
      public static LogFileFlush flushAndReopen { get; } = new LogFileFlush(2, "FlushAndReopen");
   }
}
