/*
 * Data shapes for a language resource document: its language plus entries, each holding an id, a
 * value and a timestamp.
 */
using System;

namespace BrideLor
{
    public class ResourceDocumentModel
    {
        public string Language { get; set; }
        public ResourceControlModel[] Entries { get; set; }
    }
    public class ResourceControlModel
    {
        public string CtrlId { get; set; }
        public string CtrlValue { get; set; }
        public DateTime DateTime { get; set; }
    }
}
