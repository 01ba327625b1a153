/*
 * Declares the date formats and integer codes that the business layer shares. Most status,
 * priority and type enums use distinct powers of two. Several selected members can then be summed
 * into one int and each member still read back; Tools.GetSelection builds such sums from tree-node
 * tags. Several enums take their values from another enum by cast, which keeps the two numerically
 * aligned. Enums.GetAllEnumFormCode writes the members of a listed subset of these enums into rows
 * keyed by enum name.
 */
using System;
using System.Collections.Generic;

namespace BussinessRule
{
    public static class Param
    {
        /// <summary>
        /// Custom DateTime format pattern: four-digit year, month and day, then 24-hour time to the
        /// minute.
        /// </summary>
        public const string DateString1 = "yyyy-MM-dd HH:mm";

        /// <summary>
        /// Custom pattern giving abbreviated weekday name, two-digit day, abbreviated month name
        /// and four-digit year.
        /// </summary>
        public const string DateString2 = "ddd dd MMM yyyy";

        public const string Version = "V1.3.2";
    }

    /// <summary>
    /// Example: Begining (2) plus Doing (16) gives 18, which no other set of members sums to.
    /// </summary>
    public enum TaskStatus
    {
        Ready = 1,
        Begining = 2,
        Half_Done = 4,
        Almost_Done = 8,
        Doing = 16,
        Done = 32,
        Waiting = 64,
        Recording=128
    }

    public enum TaskPriority
    {
        Lowest = 1,
        Lower = 2,
        Low = 4,
        Middle = 8,
        High = 16,
        Highest = 32
    }

    public enum TaskType
    {
        Techonical = 1,
        eFX = 2,
        FX2 = 4,
        Cashlogix = 8,
        Personal=16,
        Unkown=256
    }

    /// <summary>
    /// Same names as TaskStatus, but Done and Doing swap values (16 and 32), so a value cannot be
    /// cast from one enum to the other by name.
    /// </summary>
    public enum MemoStatus
    {
        Ready = 1,
        Begining = 2,
        Half_Done = 4,
        Almost_Done = 8,
        Done = 16,
        Doing = 32,
        Waiting = 64,
        Kept = 128,
        Deleted = 256,        
    }

    /// <summary>
    /// Sequential 0 to 6, not powers of two, so values cannot be combined by summing.
    /// </summary>
    public enum DateRange
    {
        Today = 0,
        Last_7_Days = 1,
        Last_14_Days = 2,
        Last_30_Days = 3,
        Last_60_Days = 4,
        Last_90_Days = 5,
        Specify_a_date = 6
    }

    public enum AlarmStatus
    {
        Not_Set = 0,
        Set = 1,
        All = 2
    }

    public enum AlarmInvoke
    {
        SoundOff=2,
        Popup=4
    }


    public enum Buttons
    {
        New = 1,
        Save = 2,
        SaveAs = 4,
        Delete = 8,
        Load=16
    }

    public enum CalendarType
    {
        Calendar=2,
        List=4,
        Telephone=8
    }


    public enum CalendarColor
    {
        InProcess=-657956,
        NeedProcess=-663885,
        Finished=-2894893,
        Noraml =-1
    }
    public enum TimeType
    {
        Local=1,
        UTC=2
    }

    /// <summary>
    /// Values are selector codes, not counts: Tools.GetTime maps Seconds, Minutes and Hours to 1,
    /// 60 and 3600. GetTimeFromSeconds(7200) returns 2 with Hours.
    /// </summary>
    public enum TimeCategory
    {
        Hours=0,
        Minutes=1,
        Seconds=2
    }

    /// <summary>
    /// Only the first member is set explicitly; the others follow as 1, 2 and 3.
    /// </summary>
    public enum MemoSelectedStatus
    {
        All_Not_Fin_Not_Kept=0,
        All_Technic_Not_Fin,
        All_Specified_Day,
        Selection
    }

    public enum UpLoadType
    {
        UpLoad=0,
        DownLoad=1
    }

    public enum MemoLoadType
    {
        Load=0,
        Update=1,
        New=2
    }

    /// <summary>
    /// Music and Math are 512 and 1024, continuing the power-of-two sequence past Trip at 256.
    /// </summary>
    public enum  NotepadType
    {
        Techenical=4,
        Plant=8,
        Building=64,
        Cooking=32,
        English=16,
        Music=256*2,
        Math=256*4,
        Medical=128,
        Trip=256,
        UnKnown=1
    }

    public enum NotepadSubType
    {
        UnKnown=1,
        DataBase=2,
        DotNet=4,
        Windows_Form=8,
        ASP=16
    }

    /// <summary>
    /// Each value is copied from TaskStatus, so a cast between the two keeps the matching member;
    /// Recording has no counterpart here.
    /// </summary>
    public enum NotepadStatus
    {
        Need_Read = (int)TaskStatus.Ready,
        Begining = (int)TaskStatus.Begining,
        Half_Read = (int)TaskStatus.Half_Done,
        Almost_Read = (int)TaskStatus.Almost_Done,
        Reading = (int)TaskStatus.Doing,
        Finished = (int)TaskStatus.Done,
        Not_Need_Read = (int)TaskStatus.Waiting,
    }

    public enum NotepadPriority
    {
        Lowest = (int)TaskPriority.Lowest,
        Lower = (int)TaskPriority. Lower,
        Low = (int)TaskPriority.Low,
        Middle = (int)TaskPriority.Middle,
        High = (int)TaskPriority.High,
        Highest = (int)TaskPriority.Highest
    }

    /// <summary>
    /// Members reuse TaskType values, e.g. Technology equals eFX (2); TechologyNote uses 32, which
    /// TaskType leaves unused.
    /// </summary>
    public enum MemoCategory
    {
        Technology = (int)TaskType.eFX,
        Telephone = (int)TaskType.FX2,
        Personal = (int)TaskType.Cashlogix,
        Note=(int)TaskType.Personal,
        TechologyNote=32
    }
    public enum VersionType
    {
        Database = 0,
        Code = 1
    }
    
    /// <summary>
    /// Values follow MemoStatus, e.g. Deployed equals Half_Done (4) and Deleted is 256.
    /// </summary>
    public enum VersionStatus
    {
        Ready = (int)MemoStatus.Ready,
        Deploying = (int)MemoStatus.Begining,
        Deployed = (int)MemoStatus.Half_Done,
        Deleted = (int)MemoStatus.Deleted
    }
}
