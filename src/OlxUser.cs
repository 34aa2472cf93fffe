/*
 * Wraps a single OlxUserData value behind a read-write property named data.
 */
using System.Diagnostics.CodeAnalysis;

namespace Obsalin
{
    public class OlxUser
    {
        private OlxUserData olxData;

        public OlxUserData data
        {
            get { return olxData; }
            set { olxData = value; }
        }
    }
}
