/*
 * Carries a request id, the new status and a comment for updating a time-off request.
 */
using System;

namespace BrideLor.Models.ManageTimeOff
{
    public class UpdateTimeOffRequestModel
    {
        public Guid TimeOffRequestId { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
    }
}
