/*
 * Copies an announcement's title, text and blocking flag into bindable properties.
 */
using BrideLor.Models;
using System;

namespace BrideLor.ViewModels.UpdateService
{
    public class AnnouncementViewModel:ViewModelBase
    {
        public AnnouncementViewModel(AnnouncementEntity announcement)
        {
            AnnouncementTitle = announcement.AnnouncementTitle;
            // Turns literal backslash-n sequences in the text into real line breaks. A null
            // announcement or text throws here.
            AnnouncementText = announcement.AnnouncementText.Replace(@"\n", Environment.NewLine);
            IsBlocking = announcement.IsBlocking;
        }

        public string AnnouncementTitle { get; set; }
        public string AnnouncementText { get; set; }
        public bool IsBlocking {get; set;}
    }
}
