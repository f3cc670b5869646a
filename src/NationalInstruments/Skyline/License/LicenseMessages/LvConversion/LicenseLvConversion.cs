/*
 * Exports, through MEF as ILvConversion, the LabVIEW body converters for the license messages.
 * Each entry pairs a message's Name constant with the static ToLv and FromLv methods of that same
 * message class, so both directions stay in step.
 */
using System.Collections.Generic;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using System.ComponentModel.Composition;

namespace NationalInstruments.Skyline.License.LicenseMessages.LvConversion
{
	[Export(typeof(ILvConversion))]
	public class LicenseLvConversion : ILvConversion
	{
		/// <summary>
		/// Built once and shared by every exported instance. Its five entries sit in a list rather
		/// than a dictionary, so nothing here rejects a repeated name.
		/// </summary>
		private static readonly List<KeyValuePair<string, MessageConversion>> ConversionList = new List<KeyValuePair<string, MessageConversion>>
		{
			new KeyValuePair<string, MessageConversion>(LicenseGetComponentsStatusesRequest.Name, new MessageConversion(LicenseGetComponentsStatusesRequest.ToLv, LicenseGetComponentsStatusesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>(LicenseGetComponentsStatusesResponse.Name, new MessageConversion(LicenseGetComponentsStatusesResponse.ToLv, LicenseGetComponentsStatusesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>(LicenseCheckOutUserLicensesRequest.Name, new MessageConversion(LicenseCheckOutUserLicensesRequest.ToLv, LicenseCheckOutUserLicensesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>(LicenseCheckOutUserLicensesResponse.Name, new MessageConversion(LicenseCheckOutUserLicensesResponse.ToLv, LicenseCheckOutUserLicensesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>(LicenseCheckInUserLicensesRequest.Name, new MessageConversion(LicenseCheckInUserLicensesRequest.ToLv, LicenseCheckInUserLicensesRequest.FromLv)),
		};

		/// <summary>
		/// Returns the shared static list itself, so every caller sees the same instance and the
		/// same order.
		/// </summary>
		public IEnumerable<KeyValuePair<string, MessageConversion>> Conversions
		{
			get { return ConversionList; }
		}
	}
}
