/*
 * Stores a memo and one calendar entry linked to it by the memo's GUID, then reads the memo back
 * by that GUID and prints its subject and every linked calendar note. Main needs exactly two
 * arguments, the subject and the note. It returns 1 on wrong usage or when the read-back fails,
 * and 0 otherwise; new rows are passed an Id of -1.
 */
using System;
using Data;
using DataAccess;

namespace Example
{
    /// <summary>
    /// Stores a memo with one calendar entry, reads it back by GUID and prints it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: mono Example.exe SUBJECT NOTE");
                return 1;
            }
            DateTime now = DateTime.Now;
            string guid = Guid.NewGuid().ToString();

            dsMemo memo = new dsMemo();
            // Status 1 is MemoStatus.Ready and category 16 MemoCategory.Note; no alarm is set.
            memo.Memo.AddMemoRow(-1, guid, 1, 1, args[0], "", "", now, "", "", 0, now, now, 0, 0, 0, false, 16, now, now);
            dsCalendar calendar = new dsCalendar();
            // The third argument is the memo's GUID, which links this entry to the memo; the entry
            // runs for one hour from now.
            calendar.Calendar.AddCalendarRow(-1, Guid.NewGuid().ToString(), guid, args[1], now, now.AddHours(1), 1, "Arial", -1, now, now);
            new DaMemo().InsertMemo(memo);
            new DaCalendar().InsertCalendar(calendar);

            dsMemo stored = new dsMemo();
            // A false result and an empty Memo table both count as failure; the same call also
            // fills the data set's Calendar table, which the loop below prints.
            if (!new DaMemo().GetMemoBuGUID(stored, guid) || stored.Memo.Count == 0)
            {
                Console.WriteLine("The memo could not be read back.");
                return 1;
            }
            Console.WriteLine("Memo: " + stored.Memo[0].Subject);
            foreach (dsMemo.CalendarRow row in stored.Calendar)
            {
                Console.WriteLine("Calendar: " + row.Note);
            }
            return 0;
        }
    }
}
