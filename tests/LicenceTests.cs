/*
 * Stores a registration number and checks that creating Form1 closes two message boxes, the second
 * captioned as a serial number warning.
 */
using System.Collections.Generic;
using OwnSoftwareExecute;
using Xunit;

public class LicenceTests
{
	[Fact]
	public void ForeignRegistrationNumberIsRefusedAfterTheSdkError()
	{
		using (var key = Desktop.FleetDVDKey())
			key.SetValue("RegistrationNumber", "12345");

		List<string> captions = Desktop.CloseBoxes(() => new Form1());

		Assert.Equal(new[] { "", "Warning - Serial Number Check" }, captions);
	}
}
