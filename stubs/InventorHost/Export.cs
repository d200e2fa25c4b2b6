// Part of the plain stand-in for the CAD host: export of documents to neutral formats, by file name.
using System;

namespace InventorHost
{
    public static class HostExport
    {
        // Writes a copy of the document (HostPartDocument or HostAssemblyDocument) in the format its extension names.
        public static void SaveCopy(object document, string fullFileName) { throw new NotImplementedException(); }
    }
}
