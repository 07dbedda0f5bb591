/*
 * Exercises client-side helpers: form-field validators, string, number and date helpers, ping,
 * image and icon loading, image byte extraction and localisation setup. Validators run against a
 * TextBox shown on the UI thread, with any message boxes they raise captured and closed, so each
 * case checks both the pass or fail result and the message text. The image tests depend on the
 * working directory and on embedded resources, so the directory is switched and then restored.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxleVan.Client.BLL;
using Tests.Support;
using Xunit;

namespace Tests.ClientBLL
{
    public class UtilityTests
    {
        [Fact]
        public void FormFieldValidatorsFocusAndExplainWhatIsWrong()
        {
            TextBox box = UiThread.Make(() => new TextBox());
            Form form = UiThread.Show(box);
            // Sets the text on the UI thread, then runs the validator while MessageBoxes.Closing
            // collects every message box it shows. Passing must coincide with no message, and the
            // joined message text comes back, which is "" for valid input.
            Func<Func<TextBox, bool>, string, string> check = (validate, text) =>
            {
                bool ok = true;
                UiThread.Run(() => box.Text = text);
                string message = string.Join("", MessageBoxes.Closing(() => ok = validate(box)));
                Assert.Equal(ok, message == "");
                return message;
            };
            // Both the 18-character form and the 15-digit form below are accepted.
            Assert.Equal("", check(CALRORA_ValidateForm.CheckTextBoxIsCID, "11010519491231002X"));
            Assert.Equal("", check(CALRORA_ValidateForm.CheckTextBoxIsCID, "110105491231002"));
            // Same length as the accepted value above but a different final character, so the
            // rejection comes with the specific identity-number message.
            Assert.Equal("身份证号错误，请检查后重新输入！", check(CALRORA_ValidateForm.CheckTextBoxIsCID, "110105194912310021"));
            Assert.NotEqual("", check(CALRORA_ValidateForm.CheckTextBoxIsCID, "110105194902310026"));
            // A letter inside the digits fails with the "positive integer" message.
            Assert.Equal("请输入正整数！", check(CALRORA_ValidateForm.CheckTextBoxIsInt, "1a2"));
            Assert.Equal("", check(CALRORA_ValidateForm.CheckTextBoxIsEmail, "wang@example.com"));
            Assert.NotEqual("", check(CALRORA_ValidateForm.CheckTextBoxIsEmail, "wang"));
            Assert.Equal("", check(CALRORA_ValidateForm.CheckTextBoxIsPhoneNumber, "010-12345678"));
            // One digit more than the accepted number above makes it fail.
            Assert.NotEqual("", check(CALRORA_ValidateForm.CheckTextBoxIsPhoneNumber, "010-123456789"));
            Assert.Equal("", check(CALRORA_ValidateForm.CheckTextBoxIsPhoneOrMPNumber, "13000000000"));
            // Fifteen digits fail where eleven pass.
            Assert.NotEqual("", check(CALRORA_ValidateForm.CheckTextBoxIsPhoneOrMPNumber, "130000000001234"));
            Assert.Equal("", check(CALRORA_ValidateForm.CheckTextBoxIsPostalcode, "100080"));
            Assert.NotEqual("", check(CALRORA_ValidateForm.CheckTextBoxIsPostalcode, "a100080"));
            // Three characters still fail against a limit of 5.
            Assert.NotEqual("", check(tb => CALRORA_ValidateForm.CheckInPutLength(tb, 5), "一二三"));
            Assert.NotEqual("", check(CALRORA_ValidateForm.CheckTextBoxEmpty, ""));
            UiThread.Run(() => form.Close());
        }

        [Fact]
        public void IsIntRejectsABadCharacterAnywhere()
        {
            // A leading minus sign is allowed, but a minus sign in the middle or a letter in any
            // position makes the check fail.
            Assert.True(CALRORA_Utility.IsInt("-12"));
            Assert.False(CALRORA_Utility.IsInt("1a2"));
            Assert.False(CALRORA_Utility.IsInt("1-2"));
            Assert.False(CALRORA_Utility.IsInt("12a"));
        }

        [Fact]
        public void StringNumberAndDateHelpers()
        {
            // Parses the text and keeps only the date as yyyy-MM-dd, dropping the time. Text that
            // cannot be parsed gives "" rather than throwing.
            Assert.Equal("2024-03-05", CALRORA_Utility.GetStandardStringTime("2024/3/5 10:00"));
            Assert.Equal("", CALRORA_Utility.GetStandardStringTime("not a date"));
            Assert.Equal(new DateTime(2024, 3, 5), CALRORA_Utility.GetStandardDateTime("2024-03-05"));
            // The elapsed time since the given moment is rendered as whole or fractional seconds
            // inside the fixed prefix and suffix.
            Assert.Matches(@"^耗时：\d+(\.\d+)?秒$", CALRORA_Utility.TimeSpan(DateTime.Now.AddSeconds(-1)));
            // The CJK character counts as two bytes: 1 + 1 + 2 = 4.
            Assert.Equal(4, CALRORA_Utility.GetByteCount("ab中"));
            // One decimal place passes and three fail.
            Assert.True(CALRORA_Utility.IsNumberic("12.5"));
            Assert.False(CALRORA_Utility.IsNumberic("12.345"));
            // Left and Right take 2 characters from each end. Mid("abcdef", 2, 2) gives "cd", so
            // its start is a zero-based index.
            Assert.Equal("ab|ef|cd", CALRORA_Utility.Left("abcdef", 2) + "|" + CALRORA_Utility.Right("abcdef", 2) + "|" + CALRORA_Utility.Mid("abcdef", 2, 2));
            DataTable table = new DataTable();
            table.Columns.Add("CODE");
            table.Columns.Add("NAME");
            table.Rows.Add("01", "一院");
            // The padded value " 01 " still finds the row, so the value is trimmed before it is
            // put into the filter.
            Assert.Equal("一院", CALRORA_Utility.GetTableValue(table, "CODE='{0}'", "NAME", " 01 "));
            Assert.False(CALRORA_Utility.isNull(table));
            // Once the first cell holds "F", isNull on the table reports true.
            table.Rows[0][0] = "F";
            Assert.True(CALRORA_Utility.isNull(table));
            Assert.Equal("", CALRORA_Utility.isNull((object)null));
        }

        [Fact]
        public void PingAnswersForTheLocalHost()
        {
            Assert.True(CALRORA_Utility.StatePing("127.0.0.1"));
            // A malformed host name gives false instead of throwing.
            Assert.False(CALRORA_Utility.StatePing("no host;"));
        }

        [Fact]
        public void ImagesAndIconsComeFromTheFolderOrTheResourceAssembly()
        {
            string before = Environment.CurrentDirectory;
            // The *_From_Location loaders read relative to the working directory, so it is pointed
            // at the test binaries and restored in finally so later tests are unaffected.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Assert.Equal(new Size(16, 16), CALRORA_LoadResource.BMP_From_DLL("Blank.png").Size);
                Assert.Equal(new Size(16, 16), CALRORA_LoadResource.BMP_From_Location("Blank.png").Size);
                Assert.Equal(new Size(16, 16), CALRORA_LoadResource.ICO_From_DLL("Blank.ico").Size);
                Assert.Equal(new Size(16, 16), CALRORA_LoadResource.ICO_From_Location("Blank.ico").Size);
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        [Fact]
        public void ImageDataIsTheImagesBytesOnly()
        {
            // Although the resource name ends in .png, the bytes start with the bitmap signature
            // "BM".
            byte[] bmp = new CALRORA_Utility().GetImageData("IxleVan.Client.BLL.Images.Blank.png");
            Assert.Equal("BM", "" + (char)bmp[0] + (char)bmp[1]);
            // The bitmap header's file-size field at offset 2 equals the array length, so nothing
            // is returned beyond the image itself.
            Assert.Equal(BitConverter.ToInt32(bmp, 2), bmp.Length);
        }

        [Fact]
        public void ChineseLocalisationStaysQuietWithoutDevExpress82()
        {
            // The Chinese-localisation setup runs without showing any message box in this
            // environment.
            Assert.Empty(MessageBoxes.Closing(CALRORA_DevControlToCHS.DoChsInit));
        }
    }
}
