/*
 * Holds a status as two settable strings: a code and its description.
 */
using Xamarin.Forms;
using System.Net.Http;

namespace BrideLor
{
    public class StatusModel
    {    
        public StatusModel()
        {
        }

        public string Code { get; set; }
		public string Description { get; set; }
    }
}
