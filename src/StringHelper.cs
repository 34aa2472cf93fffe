/*
 * Extension and helper methods for strings and controls. They cover slicing text, normalising
 * phone numbers against a country code, and RSA encryption whose key pair persists in a named
 * Windows key container. They also walk tree nodes and show message boxes through UIMessageBox,
 * titled with the control's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public static class StringHelper
    {
        public static bool IsNotEmpty(string text) => !string.IsNullOrWhiteSpace(text);

        /// <summary>
        /// A null text throws here. char.IsDigit also accepts Unicode decimal digits from other
        /// scripts, not only 0 to 9.
        /// </summary>
        public static bool IsNumber(string text) => text.Length > 0 && text.All(char.IsDigit);

        /// <summary>The text between the first start and the end after it, or "" when either is missing.</summary>
        public static string GetBetween(this string text, string start, string end)
        {
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            // The end is searched from just past start, so it must come after it. For example,
            // "a{12}b".GetBetween("{", "}") gives "12". An empty start matches at index 0.
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        /// <summary>
        /// Digits of the phone with the country code of the format ("Name {code}") in front of
        /// them; "" when initials are given ("8,9") and the number starts with none of them.
        /// </summary>
        public static string FormatPhone(string phone, string format, string initials)
        {
            // A format without braces gives an empty code, so the digits are returned without any
            // prefix.
            string code = format.GetBetween("{", "}");
            // Example: phone "070-123 45 67" gives "0701234567", and trimming the leading zeros
            // leaves "701234567".
            string digits = new string(phone.Where(char.IsDigit).ToArray()).TrimStart('0');
            // With code "46", "701234567" becomes "46701234567". A number whose digits already
            // begin with the code is left as is, even when those digits are not really a country
            // code.
            if (!digits.StartsWith(code)) digits = code + digits;
            if (string.IsNullOrEmpty(initials)) return digits;
            // Each initial is tried after the code. With initials "7", "46701234567" is kept
            // because it starts with "467". With initials "8,9" it is dropped, and the method
            // gives "".
            return initials.Split(",", StringSplitOptions.RemoveEmptyEntries).Any(i => digits.StartsWith(code + i.Trim())) ? digits : "";
        }

        public static string[] Split(this string text, string separator, StringSplitOptions options) => text.Split(new[] { separator }, options);

        public static string Left(this string text, int length) => text.Substring(0, Math.Min(length, text.Length));

        public static string Right(this string text, int length) => text.Substring(Math.Max(0, text.Length - length));

        /// <summary>Each word with its first letter in upper case.</summary>
        public static string ToCapitalize(this string text)
            => string.Join(" ", text.Split(' ').Select(w => w.Length == 0 ? w : char.ToUpper(w[0]) + w.Substring(1)));

        /// <summary>
        /// The key pair lives in the current user's Windows key container named keyName, or
        /// "Obsalin" when keyName is empty. PersistKeyInCsp keeps it there, so a later DecryptRSA
        /// with the same name finds the pair EncryptRSA used. A different name or user gives a
        /// different key.
        /// </summary>
        private static RSACryptoServiceProvider Rsa(string keyName)
            => new(new CspParameters { KeyContainerName = string.IsNullOrEmpty(keyName) ? "Obsalin" : keyName }) { PersistKeyInCsp = true };

        public static string EncryptRSA(this string text, string keyName)
        {
            using var rsa = Rsa(keyName);
            // Passing false selects PKCS#1 v1.5 padding, which limits the plaintext to the key
            // size in bytes minus 11. Longer UTF-8 text makes Encrypt throw
            // CryptographicException.
            return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), false));
        }

        public static string DecryptRSA(this string text, string keyName)
        {
            using var rsa = Rsa(keyName);
            return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), false));
        }
    }

    public static class ControlExtensions
    {
        /// <summary>
        /// Depth-first and pre-order: each node comes before its children, and siblings keep their
        /// collection order.
        /// </summary>
        public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection nodes)
            => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Descendants()));

        public static void ExMsgBoxShow(this Control control, string message)
            => UIMessageBox.ShowMessageDialog(message, control.Text, false, UIStyle.Colorful);

        /// <summary>
        /// buttons and icon are not used. The dialog always offers OK and Cancel, and OK maps to
        /// Yes while anything else maps to No.
        /// </summary>
        public static DialogResult ExMsgBoxShow(this Control control, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
            => UIMessageBox.ShowMessageDialog(message, control.Text, true, UIStyle.Colorful) ? DialogResult.Yes : DialogResult.No;
    }
}
