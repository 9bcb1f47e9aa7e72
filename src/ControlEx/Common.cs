/*
 * Shared types for the controls: callback delegates, enums for alarm icons and input kinds, an
 * exception that carries an icon for display, and key-code constants.
 */
using System;

namespace Zenbenia.ControlEx
{
    public delegate void AsyncRunHandler(AsyncExecute exe);
    public delegate void CompletedHandler();
    public delegate void EditedCellEventHandler(int rowIndex, int colIndex);
    public delegate void DeleteRowEventHandler(int rowIndex);

    public enum AlarmIcon
    {
        Information,
        /// <summary>
        /// Infomation and Exclam are aliases with the same values as Information and Exclamation,
        /// so either spelling compares equal.
        /// </summary>
        Infomation = Information,
        Warning,
        Error,
        Important,
        Exclamation,
        Exclam = Exclamation,
        ExclamationInformation
    }

    public enum InputType
    {
        None = 0,
        Normal = 1,
        Text = 2,
        TextInput = Text,
        CommonChar = 3,
        ByteCode = 4,
        LabelInput = 5,
        Integer = 6,
        Decimal = 7,
        /// <summary>
        /// Double is an alias of Decimal, so both are 7.
        /// </summary>
        Double = Decimal,
        Number = 10
    }

    /// <summary>
    /// AsyncExecute.Show uses the Icon of this exception for its message box, while any other
    /// exception gets AlarmIcon.Error.
    /// </summary>
    public class ControlException : Exception
    {
        private AlarmIcon icon;

        public ControlException(string message, AlarmIcon icon)
            : base(message)
        {
            this.icon = icon;
        }

        public AlarmIcon Icon
        {
            get { return icon; }
        }
    }

    public static class CommKeys
    {
        public const int POS_KEY_13 = 13;
        public const int POS_KEY_27 = 27;
        public const int POS_KEY_49 = 49;
        public const int POS_KEY_50 = 50;
        public const int POS_KEY_51 = 51;
        public const int POS_KEY_52 = 52;
    }
}
