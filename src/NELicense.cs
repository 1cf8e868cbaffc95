using System;
using System.Collections;
using System.ComponentModel;

namespace WebQuery
{
	/// <summary>
	/// The licence NELicenseProvider hands out once a line of the licence file matched: the
	/// licensed type and the lines of its licence file.
	/// </summary>
	public class NELicense : License
	{
		private Type typLicensed;
		private ArrayList arlKeyLines;

		public NELicense(Type typLicensed, ArrayList arlKeyLines)
		{
			this.typLicensed = typLicensed;
			this.arlKeyLines = arlKeyLines;
		}

		public override string LicenseKey
		{
			get { return String.Join(Environment.NewLine, (string[])arlKeyLines.ToArray(typeof(string))); }
		}

		public override void Dispose()
		{
			arlKeyLines = null;
		}
	}
}
