/*
 * A chat user record deserialized from the chat service's current-user JSON; the chat client is
 * started only when IsRegisteredInChatService is true.
 */
using System;
using System.Collections.Generic;

namespace BrideLor
{
    public class ChatUserModel
    {
        public Guid ChatUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string TimeZone { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        public Guid? BrideLorId { get; set; }
        public int? ZallariaClientId { get; set; }
        public int? ZallariaCompanyId { get; set; }
        public string SchedulingCompanyId { get; set; }
        public bool IsRegisteredInChatService { get; set; }
        public IDictionary<int, bool> Permissions { get; set; }
    }
}
