/*
 * An account entry of a combo box: the text it shows, the login, the password and the account
 * record it stands for.
 */
using CALTAVIA.Entity;

namespace CALTAVIA.AppShare.App
{
    internal class _comboxItem
    {
        internal _comboxItem(string text, int value, string password, T_L_TradeAccount entity)
        {
            Text = text;
            Value = value;
            Password = password;
            Entity = entity;
        }

        internal string Text { get; }
        internal int Value { get; }
        internal string Password { get; }
        internal T_L_TradeAccount Entity { get; }

        public override string ToString() => Text;
    }

    internal static class ConvertExtension
    {
        /// <summary>
        /// 转为 int（Convert.ToInt32）
        /// </summary>
        internal static int toInt32(this object value) => Convert.ToInt32(value);
    }
}
