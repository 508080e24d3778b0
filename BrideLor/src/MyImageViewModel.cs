/*
 * Holds the URL and name of a file to display, and raises a property-change notification on each
 * set so bound views update.
 */
using System.Security.Cryptography;
using BrideLor.ViewModels;

namespace BrideLor
{
    public class MyImageViewModel : ViewModelBase
    {
        private string _fileUrl;
        private string _fileName;
        private Document _document { get; set; }

        public string FileUrl
        {
            get => _fileUrl;
            set
            {
                _fileUrl = value;
                OnPropertyChanged(nameof(FileUrl));
            }
        }

        public string FileName
        {
            get => _fileName;
            set
            {
                _fileName = value;
                OnPropertyChanged(nameof(FileName));
            }
        }

        /// <summary>
        /// Both values are set through the properties, so the first values are announced too.
        /// </summary>
        public MyImageViewModel(string fileUrl, string fileName)
        {
            FileUrl = fileUrl;
            FileName = fileName;
        }
    }
}
