/*
 * Defines the vocabulary for a database update step: enums naming update actions, command options
 * and column positions, plus two plain structs holding one revision record and one update record,
 * where an update's KeyField carries a DBActionKey saying what the step does.
 */
using System.Windows.Forms;

namespace ACR.PRIVONO.UpdateUtility {
    /// <summary>
    /// Values run contiguously from 0 to 17, so each name maps to a fixed integer.
    /// </summary>
    public enum DBActionKey {
        Ignore = 0,
        AddTable = 1,
        RemoveTable = 2,
        AddColumn = 3,
        RemoveColumn = 4,
        AddRow = 5,
        RemoveRow = 6,
        SQLConditionalFalse = 7,
        SQLConditionalTrue = 8,
        SQLNonConditional = 9,
        TextReplacement = 10,
        SQLConditionalRegardless = 11,
        SQLConditionalFalseWithoutTableCheck = 12,
        SQLConditionalTrueWithoutTableCheck = 13,
        SQLNonConditionalWithoutTableCheck = 14,
        SQLConditionalRegardlessWithoutTableCheck = 15,
        SpecialPrimaryKeysCheck = 16,
        SpecialXmlCheck = 17,
    }

    public enum DBCommandKey {
        CreateMode = 0,
        CreateModeStayOpen = 1,
        StayOpen = 2,
        SkipTargetRevisionCheck = 3,
        SkipUpdateRevisionCheck = 4,
    }

    /// <summary>
    /// Eight values, as many as UpdateFieldInfo has fields, listed in the same order.
    /// </summary>
    public enum DBColumnKey {
        fldCount = 0,
        fldRevision = 1,
        fldDescription = 2,
        fldNumber = 3,
        fldConditional = 4,
        fldSQL = 5,
        fldTable = 6,
        fldColumn = 7,
    }

    public struct RevisionFieldInfo {
        public int RevisionField;
        public string DescriptionField;
        public string FileField;
    }

    /// <summary>
    /// As a struct it is copied on assignment, so changing a field on a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct UpdateFieldInfo {
        public int CountField;
        public int RevisionField;
        public string DescriptionField;
        public DBActionKey KeyField;
        public string ConditionalField;
        public string SQLField;
        public string TableField;
        public string ColumnField;
    }
}
