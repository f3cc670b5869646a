/*
 * Converts a GenericMessage into one of six typed license messages, with one extension method per
 * message type. Each method compares the generic message's name with the exact name of its target
 * type. On any mismatch it returns null, so a caller can try several conversions and keep the
 * first non-null result. On a match, the header and raw body bytes are passed unchanged to the
 * typed message's header/body constructor.
 */
#define CODE_ANALYSIS
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using NationalInstruments.Skyline.License.LicenseMessages;
using Newtonsoft.Json;
using System.ComponentModel.Composition;

/// <summary>
/// The class is declared outside any namespace, so CA1050 is suppressed here.
/// SuppressMessageAttribute is conditional on the CODE_ANALYSIS symbol, which is why that symbol is
/// defined at the top of the file.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1050:DeclareTypesInNamespaces")]
public static class LicenseLicenseMessagesMessageExtensions
{
	public static LicenseGetComponentsStatusesRequest ToLicenseGetComponentsStatusesRequest(this GenericMessage generic)
	{
		// The comparison is ordinal and case-sensitive. A null generic throws
		// NullReferenceException at this member access instead of returning null.
		if(generic.MessageName != @"LicenseGetComponentsStatusesRequest") return null;
		return new LicenseGetComponentsStatusesRequest(generic.Header, generic.BodyBytes);
	}
	public static LicenseGetComponentsStatusesResponse ToLicenseGetComponentsStatusesResponse(this GenericMessage generic)
	{
		if(generic.MessageName != @"LicenseGetComponentsStatusesResponse") return null;
		return new LicenseGetComponentsStatusesResponse(generic.Header, generic.BodyBytes);
	}
	public static LicenseCheckOutUserLicensesRequest ToLicenseCheckOutUserLicensesRequest(this GenericMessage generic)
	{
		if(generic.MessageName != @"LicenseCheckOutUserLicensesRequest") return null;
		return new LicenseCheckOutUserLicensesRequest(generic.Header, generic.BodyBytes);
	}
	public static LicenseCheckOutUserLicensesResponse ToLicenseCheckOutUserLicensesResponse(this GenericMessage generic)
	{
		if(generic.MessageName != @"LicenseCheckOutUserLicensesResponse") return null;
		return new LicenseCheckOutUserLicensesResponse(generic.Header, generic.BodyBytes);
	}
	public static LicenseCheckInUserLicensesRequest ToLicenseCheckInUserLicensesRequest(this GenericMessage generic)
	{
		if(generic.MessageName != @"LicenseCheckInUserLicensesRequest") return null;
		return new LicenseCheckInUserLicensesRequest(generic.Header, generic.BodyBytes);
	}
	public static LicenseCheckInUserLicensesResponse ToLicenseCheckInUserLicensesResponse(this GenericMessage generic)
	{
		if(generic.MessageName != @"LicenseCheckInUserLicensesResponse") return null;
		return new LicenseCheckInUserLicensesResponse(generic.Header, generic.BodyBytes);
	}
}
