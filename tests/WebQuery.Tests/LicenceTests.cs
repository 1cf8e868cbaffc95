/*
 * Tests for the licence check. They cover the licence provider that guards TabbedForm, KeyCode's
 * key checks, the HMACMD5 class inside NELicenseProvider and the activation dialog. xUnit makes a
 * new instance for each test and calls Dispose after it, so the licence file in the working folder
 * is deleted between tests.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WebQuery.Tests
{
	public class LicenceTests : IDisposable
	{
		// The provider reads WebQuery.lic from the working folder.
		private const string strLicenceFile = "WebQuery.lic";

		public void Dispose()
		{
			File.Delete(strLicenceFile);
		}

		[Fact]
		public void ProviderRefusesWithoutLicenceFileOrWithWrongLine()
		{
			License license;
			File.Delete(strLicenceFile);
			// With no file, IsValid reports false and hands back no licence.
			Assert.False(LicenseManager.IsValid(typeof(TabbedForm), null, out license));
			Assert.Null(license);

			// A hashed product key on the second line does not make up for a first line that is
			// not a key.
			File.WriteAllText(strLicenceFile, "not a key" + Environment.NewLine + KeyCode.getHashedProductKey() + Environment.NewLine);
			Assert.False(LicenseManager.IsValid(typeof(TabbedForm), null, out license));
			Assert.Null(license);
		}

		[Fact]
		public void KeyCodeRefusesWrongKey()
		{
			// Neither of these strings passes as the key code.
			Assert.False(KeyCode.checkKeyCode("", KeyCode.getHashedProductKey()));
			Assert.False(KeyCode.checkKeyCode(KeyCode.getHashedProductKey(), KeyCode.getHashedProductKey()));
		}

		private static byte[] repeat(byte bt, int intCount)
		{
			byte[] arr = new byte[intCount];
			for (int i = 0; i < intCount; i++)
			{
				arr[i] = bt;
			}
			return arr;
		}

		private static string hex(byte[] arr)
		{
			// Lower-case hex with no separators, the way the expected digests are written.
			return BitConverter.ToString(arr).Replace("-", "").ToLower();
		}

		[Fact]
		public void HmacMd5GivesRfc2202Vectors()
		{
			// Checks the byte-array form of ComputeHash against fixed digests for short keys.
			Assert.Equal("9294727a3638bb1c13f48ef8158bfc9d", hex(new NELicenseProvider.HMACMD5(repeat(0x0b, 16)).ComputeHash(Encoding.ASCII.GetBytes("Hi There"))));
			Assert.Equal("56be34521d144c88dbb8c733f0e8b3f6", hex(new NELicenseProvider.HMACMD5(repeat(0xaa, 16)).ComputeHash(repeat(0xdd, 50))));
			// A key longer than one block is hashed first.
			Assert.Equal("6f630fad67cda0ee1fb1f562db3aa53e", hex(new NELicenseProvider.HMACMD5(repeat(0xaa, 80)).ComputeHash(Encoding.ASCII.GetBytes("Test Using Larger Than Block-Size Key and Larger Than One Block-Size Data"))));

			// The string form, which the key checks use, writes the digest 750c783e... as
			// decimal bytes.
			Assert.Equal("117-12-120-62-106-176-181-3-234-168-110-49-10-93-183-56", new NELicenseProvider.HMACMD5("Jefe").ComputeHash("what do ya want for nothing?"));
		}

		[Fact]
		public void RequestKeyCodeAsksForFirstNameInRed()
		{
			frmActivate fa = new frmActivate(typeof(TabbedForm));
			// Pressing with the first name empty puts a red prompt into that box.
			Ui.click(fa, "btnRequestKeyCode");
			TextBox tbxFirstName = Ui.find<TextBox>(fa, "tbxFirstName");
			Assert.Equal("Please enter your first name", tbxFirstName.Text);
			Assert.Equal(Color.Red, tbxFirstName.ForeColor);
			fa.Close();
		}

		[Fact]
		public void ValidateWithWrongKeySaysKeyInvalidAndStoresNothing()
		{
			File.Delete(strLicenceFile);
			frmActivate fa = new frmActivate(typeof(TabbedForm));
			Ui.find<TextBox>(fa, "tbxKeyCode").Text = "0123456789ABCDEF0123456789ABCDEF01234567";
			// A wrong key leaves the dialog open, shows Key Invalid and writes no licence file.
			Ui.click(fa, "btnValidate");
			Assert.Equal("Key Invalid", Ui.find<Label>(fa, "lblProblem").Text);
			Assert.True(fa.Visible);
			Assert.False(File.Exists(strLicenceFile));
			fa.Close();
		}

		[Fact]
		public void ClosingActivationDialogEndsTheProgram()
		{
			File.Delete(strLicenceFile);
			TabbedForm tf = null;
			// Building TabbedForm with no licence raises the Product Activation dialog, which is
			// then closed unanswered.
			Assert.Contains("Product Activation", Ui.closeFormsDuring(delegate { tf = new TabbedForm(); }));
			// Application.Run returns only once the main window has closed itself on Load.
			Application.Run(tf);
			Assert.True(tf.IsDisposed);
		}
	}
}
