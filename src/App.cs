using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        /// <summary>Where sessions, kept lists and list stores are written; ends with a separator.</summary>
        public static string PathSessions = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obsalin", "Sessions") + Path.DirectorySeparatorChar;

        public static List<Form> TranslateForms = new();

        public static void Debug(string message, string category) => Trace.WriteLine(message, category);
    }

    public static class Module1
    {
        /// <summary>Hidden strings stay as they are written.</summary>
        public static string SERT(string text, int key) => text;

        public static string SER(string text) => text;
    }

    public class Account
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }

    public static class EncodingSystem
    {
        public static long GetEncodingLength(string text, System.Text.Encoding encoding) => encoding.GetByteCount(text);
    }

    public class RandomGenerator
    {
        private static readonly Random Random = new();

        /// <summary>A whole number from min to max, both included.</summary>
        public int RandomNumber(int min, int max) => Random.Next(min, max + 1);
    }
}
