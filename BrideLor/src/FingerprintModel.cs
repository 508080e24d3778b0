/*
 * Pairs a boolean Status with a Message string, both set after construction.
 */
using System;

namespace BrideLor
{
    public class FingerprintModel
    {
        public FingerprintModel()
        {
        }

        public Boolean Status { get; set; }
        public string Message { get; set; }
    }
}
