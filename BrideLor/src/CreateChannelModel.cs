/*
 * Holds the name, type, member IDs and company ID for a new chat channel.
 */
using System;
using System.Collections.Generic;

namespace BrideLor
{
    public class CreateChannelModel
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public List<string> MemberIds { get; set; }
        public string CompanyId { get; set; }
    }
}
