/*
 * Badge record read from JSON, with an added selection flag that raises change notification
 * through ViewModelBase so bound views can show which badge is selected.
 */
using Newtonsoft.Json;
using BrideLor.ViewModels;
using System;
using System.Collections.Generic;

namespace BrideLor.Models.Recognition
{
    public class Badge : ViewModelBase
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("created")]
        public DateTime Created { get; set; }

        [JsonProperty("network")]
        public string Network { get; set; }

        [JsonProperty("departments")]
        public List<string> Departments { get; set; }

        [JsonProperty("badge_image_url")]
        public string BadgeImageUrl { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        /// <summary>
        /// Nullable, so a missing or null deactivation time in the JSON stays null.
        /// </summary>
        [JsonProperty("deactivated_datetime")]
        public DateTime? DeactivatedDatetime { get; set; }

        private bool _isSelected { get; set; }

        /// <summary>
        /// Only IsSelected raises change notification. The JSON-mapped properties are plain
        /// auto-properties, so changing them after binding does not refresh views.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
