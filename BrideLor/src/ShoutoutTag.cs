/*
 * A JSON-mapped shoutout tag that also serves as a bindable view-model. IsSelected raises change
 * notification through ViewModelBase so bound views refresh. TagImageFile chooses an image name by
 * matching Id against AppConstants.ShoutoutTags.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    public class ShoutoutTag : ViewModelBase
    {
        /// <summary>
        /// Code and Name both start as tagName, while ImageUrl, DefaultComment and IsDeleted keep
        /// their defaults.
        /// </summary>
        public ShoutoutTag(int id, string tagName)
        {
            Id = id;
            Code = tagName;
            Name = tagName;
        }

        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
        [JsonProperty("defaultComment")]
        public string DefaultComment { get; set; }
        [JsonProperty("isDeleted")]
        public bool IsDeleted { get; set; }

        bool _isSelected { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Notification fires on every set, even when the value has not changed.
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public ImageSource TagImageFile
        {
            get
            {
                // The matching known tag's Name, lowercased, becomes the image name, so a Name of
                // "Teamwork" gives "teamwork". An Id missing from AppConstants.ShoutoutTags falls
                // back to "awesome". The list is searched twice on each read.
                return ImageResourceExtension.GetGenericImageSource(
                    AppConstants.ShoutoutTags.Where(e => e.Id == Id).FirstOrDefault() != null
                        ? AppConstants.ShoutoutTags.Where(e => e.Id == Id).FirstOrDefault().Name.ToLower()
                        : "awesome");
            }
        }
    }
}
