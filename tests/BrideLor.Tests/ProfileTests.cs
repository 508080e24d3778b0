/*
 * Exercises the profile screens through the app host, then reads the server's profile store
 * directly to confirm what was saved. It also unit-checks the phone, email and zip rules and
 * ValidatableObject. The UI tests go through the local Run, which signs in with Phone.As, may add
 * host environment variables and returns every screen; Phone.Run is used where only the last
 * screen matters. Tests that change data each sign in as a user of their own and read that user's
 * employee uid back through ProfileOf under the store's Sync lock. Photo writes an image to a temp
 * file and passes its path to the host, so a photo pick returns those bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApiServer;
using BrideLor.Validations;
using BrideLor.ViewModels;
using Xunit;
using static BrideLor.Tests.Phone;

namespace BrideLor.Tests
{
    /// <summary>
    /// My profile: the overview with its pending-approval banner, the photo, personal and contact
    /// edits (pending approval, zip lookup, the app's own rules), pending changes, emergency
    /// contacts and immunization records.
    /// </summary>
    [Collection("app")]
    public class ProfileTests
    {
        /// <summary>
        /// Unlike Phone.Run, this returns every screen; a null environment adds no variables to the
        /// host.
        /// </summary>
        static List<string> Run(string user, Dictionary<string, string> environment, params string[] commands)
        {
            // The phone is disposed only after Screens has waited for the host to exit; disposal
            // then kills the process if it is still running and deletes the phone's temp folder.
            using var phone = new Phone(null, environment);
            foreach (var command in As(user, commands))
                phone.Send(command);
            return phone.Screens();
        }

        static EmployeeProfile ProfileOf(long employeeUid)
        {
            var store = Store.ProfileStore;
            // Reading under the store's Sync lock keeps the read from interleaving with other code
            // that holds it.
            lock (store.Sync)
            {
                // Every profile in these tests is looked up at client 1001, the client that also
                // appears in the recognition token paths.
                return store.ProfileOf(1001, employeeUid);
            }
        }

        /// <summary>A small PNG for the phone's camera roll (Plugin.Media's stand-in hands it back).</summary>
        static Dictionary<string, string> Photo(out byte[] bytes)
        {
            // The decoded bytes go back to the caller so the saved photo or document can be
            // compared byte for byte.
            bytes = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
            // A new name per call keeps each test's image file apart.
            var path = Path.Combine(Path.GetTempPath(), "bridelor-photo-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, bytes);
            return new Dictionary<string, string> { ["BRIDELOR_MEDIA_FILE"] = path };
        }

        [Fact]
        public void TheDrawerProfileHeaderOpensTheOverviewWithThePendingBanner()
        {
            var screen = Phone.Run(As("employee", "tap Menu", "tap My Profile"));

            Assert.Contains("== MyProfileView", screen);
            Assert.Contains("Emma L Reyes", screen);
            Assert.Contains("Payroll Specialist", screen);
            Assert.Contains("Employed since Apr 15, 2019", screen);
            Assert.Contains("(404) 555-0150 x12", screen);
            Assert.Contains("12 Peachtree St Suite 4B", screen);
            Assert.Contains("Atlanta GA 30301-0000", screen);
            // The seeded contact change awaits approval: its section shows the banner instead of Edit.
            var contact = screen.Substring(screen.IndexOf("Contact info"));
            Assert.StartsWith("Contact info\nPending approval\n[TAP View changes]", contact.Replace("\r", ""));
            // The personal section runs from its heading up to the contact heading, so its length
            // is the difference of the two indexes.
            var personal = screen.Substring(screen.IndexOf("Personal info"), screen.IndexOf("Contact info") - screen.IndexOf("Personal info"));
            Assert.Contains("[TAP Edit]", personal);
            Assert.DoesNotContain("Pending approval", personal);
            Assert.Contains("[TAP Emergency contacts]", screen);
            Assert.Contains("[TAP Immunization records]", screen);
        }

        [Fact]
        public void AChosenPhotoIsUploadedAndDeleted()
        {
            // The two runs are separate processes with separate folders, so the second signs in
            // again while the server's store keeps the uploaded photo.
            var environment = Photo(out var bytes);
            Run("profilephoto", environment, "tap Owen Hart", "tap profileImage", "tap Choose photo", "tap OK");
            Assert.Equal(bytes, ProfileOf(21302).Photo);

            var screens = Run("profilephoto", environment, "tap Owen Hart", "tap profileImage", "tap Delete photo", "tap OK");
            // Four test commands: Count - 3 is the sheet opened by the image tap, Count - 2 the
            // confirmation, and the photo is gone after OK.
            Assert.Contains("[SHEET ] [Take photo] [Choose photo] [Delete photo] [Cancel]", screens[screens.Count - 3]);
            Assert.Contains("[ALERT Delete photo: Delete your profile photo?] [OK] [No]", screens[screens.Count - 2]);
            Assert.Null(ProfileOf(21302).Photo);
        }

        [Fact]
        public void PersonalAndContactEditsAwaitApprovalAndTheZipFillsCityAndState()
        {
            var screens = Run("profileedit", null,
                "tap Nora Blake", "tap editPersonalInfoLabel", "type FNameEntry Norah", "tap btnSave",
                "tap editContactInfoLabel", "type HomePhoneEntry 6465550188", "type ZipEntry 30301", "type AddressLine1Entry 77 Spring St", "tap btnSave",
                "tap viewContactInfoLabel");

            // Count - 4 follows the typing of the zip: the lookup has already filled city, state
            // and county, and the ten typed phone digits show formatted.
            var zip = screens[screens.Count - 4];
            Assert.Contains("[FIELD HomePhoneEntry: (646) 555-0188]", zip);
            Assert.Contains("[FIELD CityEntry: Atlanta]", zip);
            Assert.Contains("[PICKER StatePicker: Georgia]", zip);
            Assert.Contains("[FIELD CountyEntry: Fulton]", zip);

            // Both sections wait for approval; the profile still shows the approved values.
            var profile = screens[screens.Count - 2];
            // Splitting on the phrase gives one more part than it has occurrences, so a count of 2
            // means both sections show the banner.
            Assert.Equal(2, profile.Split("Pending approval").Length - 1);
            Assert.DoesNotContain("[TAP Edit]", profile);
            Assert.Contains("Nora Blake", profile);
            Assert.Contains("400 Lake Shore Dr", profile);

            var pending = screens.Last();
            Assert.Contains("== PendingChangesView", pending);
            // Each changed field shows its label, then its values on the following lines: the
            // approved city comes before the pending one.
            Assert.Contains("Home phone\n(646) 555-0188", pending.Replace("\r", ""));
            Assert.Contains("City\nChicago\nAtlanta", pending.Replace("\r", ""));
            Assert.Contains("Zip\n60601\n30301", pending.Replace("\r", ""));
            // The new first name sits in the pending personal change, not in the approved name the
            // profile still shows.
            Assert.Equal("Norah", ProfileOf(21301).PendingPersonal.Personal.FirstName);
        }

        [Fact]
        public void InvalidPhoneEmailAndZipAreRefusedByTheApp()
        {
            var screen = Phone.Run(As("manager", "tap Marcus Bell", "tap editContactInfoLabel",
                "type AddressLine1Entry 1 Main St", "type HomePhoneEntry 555123", "type HomeEmailEntry marcus@home", "type ZipEntry 3030", "tap btnSave"));

            Assert.Contains("== EditContactInfoView", screen);
            Assert.Contains("Enter a 10-digit phone number", screen);
            Assert.Contains("Enter a valid email address", screen);
            Assert.Contains("Enter a 5 or 9 digit zip code", screen);
            Assert.DoesNotContain("Address line 1 is required", screen);
            // Nothing reached the store: there is no pending contact, and the home email is still
            // null.
            Assert.Null(ProfileOf(20002).PendingContact);
            Assert.Null(ProfileOf(20002).Contact.HomeEmail.Email);
        }

        [Fact]
        public void APendingChangeIsViewedAndCancelled()
        {
            // Six test commands: Count - 5 is the pending view, Count - 4 the confirmation, Count
            // - 3 the profile after Yes, and the last a fresh open of the profile after going
            // back.
            var screens = Run("profilepending", null, "tap Rosa Kim", "tap viewPersonalInfoLabel", "tap Cancel changes", "tap Yes", "back", "tap Rosa Kim");

            var pending = screens[screens.Count - 5].Replace("\r", "");
            Assert.Contains("Initiated by\nRosa Kim", pending);
            // Label, approved value, then pending value.
            Assert.Contains("Last name\nKim\nKim-Park", pending);
            Assert.Contains("[ALERT Cancel changes: Cancel the changes awaiting approval?] [Yes] [No]", screens[screens.Count - 4]);
            // Withdrawn: editing is offered again, also on a later read.
            foreach (var profile in new[] { screens[screens.Count - 3], screens.Last() })
            {
                Assert.Contains("== MyProfileView", profile);
                Assert.DoesNotContain("Pending approval", profile);
                // Two Edit links: one for the personal section and one for the contact section.
                Assert.Equal(2, profile.Split("[TAP Edit]").Length - 1);
            }
            Assert.Null(ProfileOf(21303).PendingPersonal);
        }

        [Fact]
        public void EmergencyContactsAreAddedEditedAndDeleted()
        {
            // Thirteen test commands, so Count - 12 follows the tap on Emergency contacts and
            // Count - 7 follows the first Save of the empty new contact.
            var screens = Run("contacts", null, "tap Iris Cole", "tap Emergency contacts",
                "tap June", "type RelationshipEntry Sibling", "tap Save changes",
                "tap New emergency contact", "tap Save changes", "type FirstNameEntry Omar", "type LastNameEntry Cole", "type RelationshipEntry Father", "tap Save changes",
                "tap Adam", "tap Delete");

            var list = screens[screens.Count - 12];
            Assert.Contains("EMERGENCY CONTACTS (2)", list);
            Assert.Contains("- [TAP Adam] | Adam | Cole | Spouse", list);
            // Saved without names, the new contact stays open and says what is missing.
            var unnamed = screens[screens.Count - 7];
            // Environment.NewLine matches the line endings Phone.Screens writes, and it requires
            // each error to sit directly under its field.
            Assert.Contains("[FIELD FirstNameEntry: ]" + Environment.NewLine + "First name is required", unnamed);
            Assert.Contains("[FIELD LastNameEntry: ]" + Environment.NewLine + "Last name is required", unnamed);
            var last = screens.Last();
            Assert.Contains("EMERGENCY CONTACTS (2)", last);
            Assert.Contains("- [TAP June] | June | Marsh | Sibling", last);
            Assert.Contains("- [TAP Omar] | Omar | Cole | Father", last);
            Assert.DoesNotContain("Adam", last);
            // The store keeps the edited contact first and appends the new one; the deleted one is
            // gone.
            Assert.Equal(new[] { "June", "Omar" }, ProfileOf(21304).EmergencyContacts.Select(c => c.FirstName));
        }

        [Fact]
        public void ImmunizationsAndTestsAreSavedWithProofViewedAndDeleted()
        {
            var environment = Photo(out var bytes);
            // The image environment lets both Choose photo taps return the same bytes; the
            // existing influenza record's document is opened and closed first.
            var screens = Run("immunize", environment, "tap Hugo Lane", "tap Immunization records",
                "tap flu_card.png", "back",
                "tap Add immunization or test", "tap btnFullyImmunizedYes", "tap Attach documentation", "tap Choose photo", "tap OK", "tap btnSave",
                "tap Add immunization or test", "type pkrFilter COVID-19 Test", "tap btnTestNegative", "tap Attach documentation", "tap Choose photo", "tap btnSaveTest",
                "back", "tap Immunization records");

            // Command n after the sign-in printed screens[As("").Length + n].
            Assert.Contains("== MyImageView", screens[As("").Length + 3]);
            // Fully immunized, and a negative test, need a proof image before they can be saved.
            Assert.Contains("[BUTTON Save] (disabled)", screens[As("").Length + 6]);
            // With four sign-in commands, As("").Length + 13 is screen 17, which follows the
            // Negative tap, before any documentation is attached.
            Assert.Contains("[BUTTON Save] (disabled)", screens[As("").Length + 13]);
            var list = screens.Last();
            Assert.Contains("- COVID-19 | [TAP Edit]", list);
            Assert.Contains("| Test result | Negative |", list);
            Assert.Contains("- Influenza | [TAP Edit]", list);
            var records = ProfileOf(21305).Immunizations;
            // Three records: the existing influenza one, the new immunization and the new test,
            // each with exactly one document.
            Assert.Equal(3, records.Count);
            Assert.All(records, r => Assert.Single(r.Documents));
            Assert.Equal(bytes, records.Single(r => r.IsTestResult).Documents[0].Bytes);

            // The latest edit comes first: the test.
            var test = records.Single(r => r.IsTestResult);
            // Deleting needs no image, so no environment is passed; the file name is taken from
            // the store. Nine commands put the image view at Count - 7 and the delete confirmation
            // at Count - 4.
            screens = Run("immunize", null, "tap Hugo Lane", "tap Immunization records",
                "tap " + test.Documents[0].FileName, "back", "tap Edit", "tap btnDeleteTest", "tap Yes", "back", "tap Immunization records");
            Assert.Contains("== MyImageView", screens[screens.Count - 7]);
            Assert.Contains("[ALERT Delete test result: Delete this test result?] [Yes] [Cancel]", screens[screens.Count - 4]);
            Assert.DoesNotContain("Test result", screens.Last());
            Assert.DoesNotContain(ProfileOf(21305).Immunizations, r => r.IsTestResult);
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("(555) 123-4567", true)]
        [InlineData("|555|1234567|", true)]
        [InlineData("5551234567", true)]
        [InlineData("555123", false)]
        [InlineData("(555) 123-45678", false)]
        public void APhoneHasTenDigitsOrIsEmpty(string phone, bool valid)
        {
            // Empty is valid, and punctuation around the digits is allowed, so "|555|1234567|"
            // passes while "(555) 123-45678", with eleven digits, fails.
            Assert.Equal(valid, new PhoneLengthRule<string>().Check(phone));
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("nora@home.example.com", true)]
        [InlineData(" nora@example.com ", true)]
        [InlineData("nora@home", false)]
        [InlineData("nora home@example.com", false)]
        [InlineData("nora@@example.com", false)]
        public void AnEmailIsNameAtDomainOrEmpty(string email, bool valid)
        {
            // Spaces at the ends are accepted but not inside; a domain without a dot fails, and so
            // does a doubled @.
            Assert.Equal(valid, new EmailRule<string>().Check(email));
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("30301", true)]
        [InlineData("30301-1234", true)]
        [InlineData("303011234", true)]
        [InlineData("3030", false)]
        [InlineData("30301-", false)]
        [InlineData("3030-11234", false)]
        [InlineData("30301-12-34", false)]
        [InlineData("3O301", false)]
        public void AZipHasFiveOrNineDigits(string zip, bool valid)
        {
            // Five digits or nine, with an optional hyphen only after the fifth; a trailing
            // hyphen, a misplaced one, two hyphens or a letter O in place of a zero all fail.
            Assert.Equal(valid, new ZipLengthRule<string>().Check(zip));
        }

        [Fact]
        public void AValidatableObjectKeepsTheMessagesOfTheRulesThatFail()
        {
            var zip = new ValidatableObject<string>();
            zip.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "required" });
            zip.Validations.Add(new ZipLengthRule<string> { ValidationMessage = "length" });

            // The unset string value is null: the required rule fails, while the zip rule accepts
            // it and adds no message.
            Assert.False(zip.Validate());
            Assert.Equal(new[] { "required" }, zip.Errors);

            zip.Value = "3030";
            Assert.False(zip.Validate());
            // Errors is rebuilt on each Validate, so the earlier "required" message is gone.
            Assert.Equal(new[] { "length" }, zip.Errors);

            zip.Value = "30301";
            Assert.True(zip.Validate());
            // IsValid follows the result of the last Validate.
            Assert.True(zip.IsValid);
            Assert.Empty(zip.Errors);
        }
    }
}
