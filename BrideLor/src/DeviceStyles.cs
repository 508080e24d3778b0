/*
 * Builds Xamarin.Forms Style objects in code for labels, buttons, a search bar and an editor,
 * picking font family names per platform from Device.RuntimePlatform. Four font helpers map a
 * weight (book, light, bold, light italic) to an iOS font name or an Android family name, and most
 * style builders call one of them for their FontFamily setter, while a few hard-code names or
 * branch on the platform themselves. Colours and most sizes come from AppConstants. Every builder
 * creates a new Style on each call, so nothing is cached, and numeric parameters go straight into
 * setters unchecked.
 */
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Holds no state: every member is a static factory, so call order does not matter, and a
    /// caller may change a returned Style, for example by adding setters, without affecting any
    /// later call.
    /// </summary>
    public static class DeviceStyles
    {
        /// <summary>
        /// Returns the regular (book) weight: a named font on iOS and the system "sans-serif"
        /// family on Android.
        /// </summary>
        public static string GetDeviceFontFamily() 
        {
            // Because the switch only covers iOS and Android, any other platform gets this empty
            // string back, and every style built on this helper then sets FontFamily to that empty
            // string.
            var returnValue = string.Empty;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue = "GrapheinPro-Book";
                    break;
                case Device.Android:
                    returnValue = "sans-serif";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Same switch as GetDeviceFontFamily but for the light weight. Android maps to
        /// "sans-serif-light", and other platforms again get the empty string.
        /// </summary>
        public static string GetDeviceFontFamily_Light()
        {
            var returnValue = string.Empty;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue = "GrapheinPro-Light";
                    break;
                case Device.Android:
                    returnValue = "sans-serif-light";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Bold weight: iOS gets the bold face of the same font, Android gets "sans-serif-medium".
        /// Styles that use only this helper are therefore bold through the family alone, with no
        /// FontAttributes setter.
        /// </summary>
        public static string GetDeviceFontFamily_Bold()
        {
            var returnValue = string.Empty;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue = "GrapheinPro-Bold";
                    break;
                case Device.Android:
                    returnValue = "sans-serif-medium";
                    break;
            }
            return returnValue;
        }
        
        /// <summary>
        /// On Android this returns the same "sans-serif-light" as the light helper, so italics
        /// there come only from a FontAttributes setter. GetStyle_Italic_Light_Label adds that
        /// setter alongside this family.
        /// </summary>
        public static string GetDeviceFontFamily_Light_Italic()
        {
            var returnValue = string.Empty;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue = "GrapheinPro-LightItalic";
                    break;
                case Device.Android:
                    returnValue = "sans-serif-light";
                    break;
            }
            return returnValue;
        }
        
        /// <summary>
        /// Base label look: white text at Font16 in the book family. Only the family name differs
        /// between platforms.
        /// </summary>
        public static Style GetStyle_Label()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorWhite },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily()}
                }
            };
        }

        /// <summary>
        /// Gray1 light label at Font16. The isBold flag keeps the light family and adds a
        /// FontAttributes setter, unlike GetStyle_MFASelectedOptionLabel, whose flag swaps the
        /// family instead.
        /// </summary>
        public static Style GetStyle_MFAPromptLabel(bool isBold = false)
        {
            var returnValue = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray1 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light()},
                }
            };

            // With isBold false the style has three setters; with true a fourth FontAttributes
            // setter is appended after them.
            if (isBold)
            {
                returnValue.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = "Bold" });
            }
            return returnValue;
        }
        
        /// <summary>
        /// Blue2 text at Font16 in the bold family, with weight coming from the family alone. It
        /// differs from GetStyle_MFAPromptBlueBookLabel only in the family helper it calls.
        /// </summary>
        public static Style GetStyle_MFAPromptBlueBoldLabel()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Bold()}
                }
            };
        }
        
        /// <summary>
        /// Book-weight twin of GetStyle_MFAPromptBlueBookLabel's bold sibling: same Blue2 colour
        /// and Font16 size, with GetDeviceFontFamily as the family.
        /// </summary>
        public static Style GetStyle_MFAPromptBlueBookLabel()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily()}
                }
            };
        }
        
        /// <summary>
        /// Gray1 at Font16 with exactly one FontFamily setter, chosen by isBold. For example, on
        /// Android true gives "sans-serif-medium" and false gives "sans-serif-light"; no
        /// FontAttributes setter is added either way.
        /// </summary>
        public static Style GetStyle_MFASelectedOptionLabel(bool isBold = false)
        {
            var returnValue = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray1 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                }
            };
            if (isBold)
            {
                returnValue.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Bold() });
            }
            else
            {
                returnValue.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() });
            }
            return returnValue;
        }

        /// <summary>
        /// Platform-specific header label. iOS gets the book font at Font15 in Gray5. Android gets
        /// "sans-serif" plus a Bold attribute at Font14 in Orange1. So the platforms differ in
        /// size, colour and weight, not just in font name.
        /// </summary>
        public static Style GetStyle_HeaderLabel()
        {
            // Neither case replaces this empty style on platforms other than iOS and Android, so
            // there the label gets no setters and keeps its own defaults.
            Style returnValue = new Style(typeof(Label));
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // The iOS family is written out here instead of coming from
                    // GetDeviceFontFamily, though it equals that helper's iOS value. Changing the
                    // helper will not change this header.
                    returnValue = new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter{ Property = Label.FontFamilyProperty, Value = "GrapheinPro-Book"},
                            new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font15},
                            new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray5 },
                        }
                    };
                    break;
                // The Android branch has a FontAttributes setter that the iOS branch lacks, so
                // only Android headers are bold.
                case Device.Android:
                    returnValue = new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter{ Property = Label.FontFamilyProperty, Value = "sans-serif"},
                            new Setter{ Property = Label.FontAttributesProperty, Value = "Bold"},
                            new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                            new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorOrange1 },
                        }
                    };
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Shared button builder behind the transparent, blue, disabled and activity-type styles.
        /// It always sets FontAttributes to "Bold" and Fill in both directions, while the caller
        /// picks colours, font name, border width and size. Example:
        /// GetStyle_CustomButtonTransparent(18, 50) gives a transparent fill, a Gray3 border of
        /// width 1, Gray1 text, the bold family, size 18, height 50 and the default corner radius
        /// 4.
        /// </summary>
        public static Style GetStyle_Button(Color backgroundColor, Color borderColor, Color textColor, string fontName, int borderWidth = 1, double fontSize = 16d, int heightRequest = 42, int cornerRadius = 4)
        {
            // fontName is passed through as given, so an empty string from a font helper on
            // another platform becomes an empty FontFamily here.
            return new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter{ Property = Button.BackgroundColorProperty,  Value = backgroundColor},
                    new Setter{ Property = Button.BorderColorProperty,  Value = borderColor },
                    new Setter{ Property = Button.TextColorProperty, Value = textColor },
                    new Setter{ Property = Button.FontFamilyProperty,  Value = fontName},
                    new Setter{ Property = Button.FontSizeProperty,  Value = fontSize},
                    new Setter{ Property = Button.HeightRequestProperty, Value = heightRequest},
                    new Setter{ Property = Button.CornerRadiusProperty, Value = cornerRadius},
                    new Setter{ Property = Button.BorderWidthProperty, Value = borderWidth},
                    new Setter{ Property = Button.FontAttributesProperty, Value = "Bold"},
                    new Setter{ Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Fill  },
                    new Setter{ Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.Fill }
                }
            };
        }

        /// <summary>
        /// Outlined button: transparent fill, Gray3 border of width 1 and Gray1 text. Its defaults
        /// of 16 and 42 match GetStyle_Button's, so calling it with no arguments gives the standard
        /// size.
        /// </summary>
        public static Style GetStyle_CustomButtonTransparent(double fontSize = 16d, int heightRequest = 42)
        {
            return GetStyle_Button(Color.Transparent, AppConstants.ColorGray3, AppConstants.ColorGray1, GetDeviceFontFamily_Bold(), 1, fontSize, heightRequest);
        }

        /// <summary>
        /// Solid Blue2 button with white text. The border width is 0 and the border colour equals
        /// the fill, so the border does not contrast with the background.
        /// </summary>
        public static Style GetStyle_CustomButtonBlue(double fontSize = 16d, int heightRequest = 42)
        {
            return GetStyle_Button(AppConstants.ColorBlue2, AppConstants.ColorBlue2, AppConstants.ColorWhite, GetDeviceFontFamily_Bold(), 0, fontSize, heightRequest);
        }

        /// <summary>
        /// Same layout as the blue button but with a Gray4 fill and border. Unlike its siblings it
        /// has no defaults, so callers must pass fontSize and heightRequest. Passing the same
        /// values as the enabled style keeps the button's size unchanged when the styles are
        /// swapped.
        /// </summary>
        public static Style GetStyle_DisabledButton(double fontSize, int heightRequest)
        {
            return GetStyle_Button(AppConstants.ColorGray4, AppConstants.ColorGray4, AppConstants.ColorWhite, GetDeviceFontFamily_Bold(), 0, fontSize, heightRequest);
        }

        /// <summary>
        /// Gray1 at Font16. Weight is set twice, by the bold family and by a FontAttributes "Bold"
        /// setter. The target type is CustomLabel rather than Label.
        /// </summary>
        public static Style GetStyle_CustomLabelBold()
        {
            return new Style(typeof(CustomLabel))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray1 },
                    new Setter{ Property = Label.FontAttributesProperty, Value = "Bold" },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Bold()}
                }
            };
        }

        /// <summary>
        /// Nav menu item text in Gray2. iOS uses the light font at Font17; Android uses
        /// "sans-serif" with a Bold attribute at Font14. Other platforms get the empty starting
        /// style.
        /// </summary>
        public static Style GetStyle_NavMenuItemText()
        {
            var returnValue = new Style(typeof(Label));
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue = new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                            new Setter{ Property = Label.FontFamilyProperty, Value = "GrapheinPro-Light"},
                            new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font17},
                        }
                    };
                    break;
                case Device.Android:
                    returnValue = new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                            new Setter{ Property = Label.FontAttributesProperty, Value = "Bold" },
                            new Setter{ Property = Label.FontFamilyProperty, Value = "sans-serif"},
                            new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                        }
                    };
                    break;
            }
            return returnValue;
        }
        
        /// <summary>
        /// Nav menu username at Font17 on both platforms. iOS uses the bold font in white; Android
        /// uses plain "sans-serif" in Gray5 with no bold attribute. So colour and weight differ
        /// while the size matches.
        /// </summary>
        public static Style GetStyle_NavMenuUsername()
        {
            // Left unchanged, with no setters, on any platform other than iOS or Android.
            Style returnValue = new Style(typeof(Label));
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue = new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter{ Property = Label.FontFamilyProperty, Value = "GrapheinPro-Bold"},
                            new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorWhite },
                            new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font17},

                        }
                    };
                    break;
                case Device.Android:
                    returnValue = new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray5},
                            new Setter{ Property = Label.FontFamilyProperty, Value = "sans-serif"},
                            new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font17},
                        }
                    };
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Centred toolbar title in Gray3 using the book family. It has no FontSize setter, so the
        /// size stays whatever the label already has.
        /// </summary>
        public static Style GetStyle_FeedbackToolbarTitle()
        {
            var returnValue = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() },

                }
            };

            // Only iOS gets a Bold attribute on top of the book font; Android keeps the regular
            // "sans-serif" weight.
            if (Device.RuntimePlatform == Device.iOS)
            {
                returnValue.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            }

            return returnValue;
        }

        /// <summary>
        /// Sets only the book family, plus Bold on iOS, so colour and size stay the label's own.
        /// </summary>
        public static Style GetStyle_FeedbackQuestion()
        {
            var returnValue = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };

            if (Device.RuntimePlatform == Device.iOS)
            {
                returnValue.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            }

            return returnValue;
        }

        /// <summary>
        /// Sets only the light family, with no platform branch and no colour or size.
        /// </summary>
        public static Style GetStyle_FeedbackSmallprint()
        {
            var returnValue = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };

            return returnValue;
        }

        /// <summary>
        /// Back label in white at Font12 in the book family, starting from StartAndExpand
        /// horizontally and CenterAndExpand vertically.
        /// </summary>
        public static Style GetStyle_WebViewBack()
        {
            var returnValue = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand },
                    new Setter{ Property = Label.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorWhite },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font12},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };

            // Each platform branch appends a text alignment and a second HorizontalOptions setter
            // after the base one: centred on iOS, start-aligned on Android. On other platforms
            // only the base setters remain, with no explicit text alignment.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    returnValue.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
                    returnValue.Setters.Add(new Setter { Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
                    break;
                case Device.Android:
                    returnValue.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
                    returnValue.Setters.Add(new Setter { Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Centred toolbar label in Orange1 at Font16 in the book family.
        /// GetStyle_FeedbackToolbarLabel_Blue is identical apart from the colour.
        /// </summary>
        public static Style GetStyle_FeedbackToolbarLabel()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorOrange1 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Same setters as GetStyle_FeedbackToolbarLabel, with Blue2 in place of Orange1.
        /// </summary>
        public static Style GetStyle_FeedbackToolbarLabel_Blue()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                    new Setter{ Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Gray5 at Font14 in the book family, with no alignment or layout setters.
        /// </summary>
        public static Style GetStyle_FeedbackLabel()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray5 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// SearchBar with an Orange1 background. Text, placeholder and cancel button are white, in
        /// the book family at Font17.
        /// </summary>
        public static Style GetStyle_SearchBar()
        {
            return new Style(typeof(SearchBar))
            {
                Setters =
                {
                    new Setter{ Property = SearchBar.FontSizeProperty, Value = AppConstants.Font17},
                    new Setter{ Property = SearchBar.BackgroundColorProperty, Value = AppConstants.ColorOrange1 },
                    new Setter{ Property = SearchBar.PlaceholderColorProperty, Value = AppConstants.ColorWhite  },
                    new Setter{ Property = SearchBar.TextColorProperty, Value = AppConstants.ColorWhite  },
                    new Setter{ Property = SearchBar.FontFamilyProperty, Value = GetDeviceFontFamily()},
                    new Setter{ Property = SearchBar.CancelButtonColorProperty, Value = AppConstants.ColorWhite  },

                }
            };
        }

        /// <summary>
        /// Delegates to GetStyle_FeedbackToolbarTitle, so it has the same setters, including the
        /// iOS-only bold. A fresh Style is still returned on each call.
        /// </summary>
        public static Style GetStyle_ClientSelectorToolbarTitle()
        {
            return GetStyle_FeedbackToolbarTitle();
        }

        /// <summary>
        /// Delegates to GetStyle_FeedbackToolbarLabel, so a change there changes this label too.
        /// </summary>
        public static Style GetStyle_ClientSelectorToolbarLabel()
        {
            return GetStyle_FeedbackToolbarLabel();
        }

        /// <summary>
        /// Caption half of a time-off detail pair: Gray3 at Font16 in the light family.
        /// </summary>
        public static Style GetStyle_TimeOffDetailsLabel()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() },
                }
            };
        }

        /// <summary>
        /// Value half of the pair: same Gray3 colour, but one step larger at Font17, in the book
        /// family with a Bold attribute, so the data stands out from its caption.
        /// </summary>
        public static Style GetStyle_TimeOffDetailsDataLabel()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font17},
                    new Setter{ Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() },
                }
            };
        }

        /// <summary>
        /// Editor at Font14 in the light family on a Gray6 background; text colour is not set.
        /// </summary>
        public static Style GetStyle_Editor()
        {
            return new Style(typeof(Editor))
            {
                Setters =
                {
                    new Setter{ Property = Editor.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Editor.BackgroundColorProperty, Value = AppConstants.ColorGray6},
                    new Setter{ Property = Editor.FontFamilyProperty, Value = GetDeviceFontFamily_Light() },
                }
            };
        }

        /// <summary>
        /// Tile title in Gray2 at Font21 in the light family, the largest AppConstants size named
        /// in this class.
        /// </summary>
        public static Style GetStyle_TileTitle()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font21},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Tile body text: the same Gray2 colour and light family as the tile title, at Font14.
        /// </summary>
        public static Style GetStyle_TileContentText()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray3 at Font16 in the light family.
        /// </summary>
        public static Style GetStyle_TilePunchClock()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Blue2 at Font14 in the book family with a Bold attribute, so weight comes from the
        /// attribute rather than the bold family.
        /// </summary>
        public static Style GetStyle_TileRefresh()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() },
                    new Setter{ Property = Label.FontAttributesProperty, Value = FontAttributes.Bold }
                }
            };
        }

        /// <summary>
        /// White at Font16 in the book family plus Bold; the header content style below uses the
        /// light family at Font14 instead.
        /// </summary>
        public static Style GetStyle_NavMenu_HeaderTitle()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorWhite},
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font16},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() },
                    new Setter{ Property = Label.FontAttributesProperty, Value = FontAttributes.Bold }
                }
            };
        }

        /// <summary>
        /// White at Font14 in the light family, with no attribute setter.
        /// </summary>
        public static Style GetStyle_NavMenu_HeaderContent()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorWhite},
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Blue2 in the book family at whatever size the caller passes.
        /// </summary>
        public static Style GetStyle_BlueLabel(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorBlue2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Uses the Font property with the system font at a literal size 14 and Italic, in place of
        /// separate FontFamily and FontSize setters. This label therefore uses neither the platform
        /// font names from the helpers nor an AppConstants size.
        /// </summary>
        public static Style GetStyle_TimeCardSummary_NoItemDescription()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray5 },
                    new Setter{ Property = Label.FontProperty, Value =  Font.SystemFontOfSize(14, FontAttributes.Italic)}
                }
            };
        }

        /// <summary>
        /// Gray2 at Font18 in the light family.
        /// </summary>
        public static Style GetStyle_TimeCardSummary_ItemNonZeroAmount()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font18},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray3 in the light family at the caller's size. GetStyle_PunchClockFontColor_Light
        /// builds the same three setters.
        /// </summary>
        public static Style GetStyle_ColorGray3_Light(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray3},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// ColorGray2 in the light family at the caller's size. GetStyle_ColorGray14_Light,
        /// GetStyle_DarkFontColor_Light and GetStyle_TimeCardDetails_LightLabel build the same
        /// setters in separate methods, so editing one leaves the others as they are.
        /// </summary>
        public static Style GetStyle_ColorGray63_Light(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray2 at Font14 in the light family; the same setters as
        /// GetStyle_ColorGray63_Light(AppConstants.Font14).
        /// </summary>
        public static Style GetStyle_TimeCardSummary_TotalsDescription()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray2 in the book family at the caller's size. GetStyle_TimeCardDetails_BookLabel builds
        /// the same setters.
        /// </summary>
        public static Style GetStyle_DarkFontColor_Book(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Gray2 in the light family at the caller's size.
        /// </summary>
        public static Style GetStyle_DarkFontColor_Light(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Targets Label rather than Button: white at Font14 in the bold family, so the weight
        /// comes from the family alone.
        /// </summary>
        public static Style GetStyle_TimeCardSummary_ViewTimeCardButton()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorWhite},
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Bold() }
                }
            };
        }

        /// <summary>
        /// Equivalent to calling GetStyle_CustomButtonBlue with no arguments, since 16 and 42 are
        /// its defaults.
        /// </summary>
        public static Style GetStyle_BlueButton()
        {
            return GetStyle_CustomButtonBlue(16d, 42);
        }

        /// <summary>
        /// White fill with a Gray5 border of width 1 and Gray2 text in the light family at Font15.
        /// Height 42 and corner radius 4 come from GetStyle_Button's defaults.
        /// </summary>
        public static Style UnselectedActivityTypeStyle()
        {
            return GetStyle_Button(Color.White, AppConstants.ColorGray5, AppConstants.ColorGray2, GetDeviceFontFamily_Light(), 1, AppConstants.Font15);
        }

        /// <summary>
        /// Counterpart of UnselectedActivityTypeStyle with the same size, height and corner radius
        /// but a Blue2 fill and border, width 0, white text and the bold family. Swapping between
        /// the two changes colour and weight but keeps the dimensions.
        /// </summary>
        public static Style SelectedActivityTypeStyle()
        {
            return GetStyle_Button(AppConstants.ColorBlue2, AppConstants.ColorBlue2, Color.White, GetDeviceFontFamily_Bold(), 0, AppConstants.Font15);
        }

        /// <summary>
        /// Gray2 at Font18 in the book family.
        /// </summary>
        public static Style GetStyle_TimeCard_Day()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font18},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Paired with GetStyle_TimeCard_ItemZeroAmount: both use Font20 in the book family, and
        /// only the colour differs (Gray2 here, Gray5 there).
        /// </summary>
        public static Style GetStyle_TimeCard_ItemNonZeroAmount()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font20},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Lighter Gray5 counterpart of GetStyle_TimeCard_ItemNonZeroAmount.
        /// </summary>
        public static Style GetStyle_TimeCard_ItemZeroAmount()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray5 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font20},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Gray1 in the light family at the caller's size; GetStyle_ColorGray13_Book differs only
        /// in using the book family.
        /// </summary>
        public static Style GetStyle_ColorGray13_Light(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray1},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray1 in the book family at the caller's size.
        /// </summary>
        public static Style GetStyle_ColorGray13_Book(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray1},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Gray3 in the light family at the caller's size.
        /// </summary>
        public static Style GetStyle_PunchClockFontColor_Light(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray3},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// ColorGray2 in the light family at the caller's size.
        /// </summary>
        public static Style GetStyle_ColorGray14_Light(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray1 at Font20 in the book family.
        /// </summary>
        public static Style GetStyle_TimeCardDetails_ActualHours()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray1 },
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font20},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Gray2 in the light family at the caller's size.
        /// </summary>
        public static Style GetStyle_TimeCardDetails_LightLabel(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light() }
                }
            };
        }

        /// <summary>
        /// Gray2 in the book family at the caller's size.
        /// </summary>
        public static Style GetStyle_TimeCardDetails_BookLabel(double fontSize)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.TextColorProperty, Value = AppConstants.ColorGray2},
                    new Setter{ Property = Label.FontSizeProperty, Value = fontSize},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily() }
                }
            };
        }

        /// <summary>
        /// Italic label at Font14 with no colour setter, so text colour stays the label's own. It
        /// pairs the Italic attribute with the light italic family: on iOS the family supplies the
        /// italic face, and on Android, where that helper returns plain "sans-serif-light", the
        /// attribute alone makes the text italic.
        /// </summary>
        public static Style GetStyle_Italic_Light_Label()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter{ Property = Label.FontSizeProperty, Value = AppConstants.Font14},
                    new Setter{ Property = Label.FontAttributesProperty, Value = FontAttributes.Italic},
                    new Setter{ Property = Label.FontFamilyProperty, Value = GetDeviceFontFamily_Light_Italic() }
                }
            };
        }
    }
}
