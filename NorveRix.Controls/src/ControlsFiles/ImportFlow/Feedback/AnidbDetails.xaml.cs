/*
 * Shows the AniDB details of the ticket selected in the import flow and opens its AniDB entry on a
 * button click. On each selection change it reads the payload's AniDB details. If the payload has
 * none yet, it subscribes to that payload and copies the details once they are raised, then
 * unsubscribes. `_payload` holds the single subscribed payload.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Interfaces;
using Microsoft.UI.Xaml;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

#pragma warning disable CS1591

namespace NorveRix.Controls.ControlsFiles.ImportFlow.Feedback;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(AnidbDetails))]
[DisplayComponent(InnerTitle, ContentIdentifier, "Import Flow Feedback", 100, 100, typeof(AnidbDetails))]
public sealed partial class AnidbDetails : ImportDetailsBase
{
	private NorveRix.Models.FileProcessing.Payloads.Components.AnidbImportFileDetails _anidbFileDetails;
	private bool _enableHyperLink;
	private const string InnerTitle = "AniDB Details";
	private const string ContentIdentifier = "9fa5d08c-0fc5-4639-baac-927b0745a729";

	private readonly IOpenInAssistant _openInAssistant;
	private IFileAddPayload _payload;

	public AnidbDetails(IImportFlowManager importFlowManager, IOpenInAssistant openInAssistant)
		: base(ContentIdentifier, InnerTitle, importFlowManager)
	{
		_openInAssistant = openInAssistant;
		InitializeComponent();
	}

	public NorveRix.Models.FileProcessing.Payloads.Components.AnidbImportFileDetails AnidbFileDetails
	{
		get => _anidbFileDetails;
		private set
		{
			if (Equals(_anidbFileDetails, value))
			{
				return;
			}

			_anidbFileDetails = value;
			OnPropertyChanged();
		}
	}

	public bool EnableHyperLink
	{
		get => _enableHyperLink;
		private set
		{
			if (_enableHyperLink == value)
			{
				return;
			}

			_enableHyperLink = value;
			OnPropertyChanged();
		}
	}

	private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
	{
		// An id of zero counts as no entry. `First` throws if no open option has the header
		// "AniDB". Invariant culture keeps the id as plain digits.
		if (AnidbFileDetails is not null && AnidbFileDetails.AnidbId != 0)
		{
			_openInAssistant
				.OpenDetails.First(x => x.Header == "AniDB")
				.Open(AnidbFileDetails.AnidbId.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	private void PayloadOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		// Other property changes are ignored. The first AniDB update, even a null one, ends the
		// subscription.
		if (e.PropertyName == nameof(AnidbFileDetails))
		{
			AnidbFileDetails = _payload?.AnidbFileDetails;
			EnableHyperLink = AnidbFileDetails is not null;
			Unsubscribe();
		}
	}

	protected override void SelectedItems_CollectionChanged(
		object sender,
		System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
	{
		// Detaching first stops a late change on the previous payload from overwriting the new
		// selection's details.
		Unsubscribe();
		base.SelectedItems_CollectionChanged(sender, e);

		var payload = Ticket?.Payload as IFileAddPayload;
		AnidbFileDetails = payload?.AnidbFileDetails;
		EnableHyperLink = AnidbFileDetails is not null;

		// A subscription is only needed while the details are still missing.
		if (payload is not null && AnidbFileDetails is null)
		{
			_payload = payload;
			_payload.PropertyChanged += PayloadOnPropertyChanged;
		}
	}

	private void Unsubscribe()
	{
		// With nothing subscribed, the call does nothing, so it can run on every selection change.
		if (_payload is not null)
		{
			_payload.PropertyChanged -= PayloadOnPropertyChanged;
			_payload = null;
		}
	}
}
