using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Microsoft.UI.Xaml.Media;

namespace NorveRix.Controls.Interfaces.Feedback;

/// <summary>
/// the contract necessary to implement the feedback control
/// </summary>
public interface IFeedbackControl
{
	/// <summary>
	/// Gets the feedback base.
	/// </summary>
	/// <value>
	/// The feedback base.
	/// </value>
	FeedbackBase FeedbackBase { get; }

	/// <summary>
	/// Gets or sets a value indicating whether [should show header].
	/// </summary>
	/// <value>
	///   <c>true</c> if [should show header]; otherwise, <c>false</c>.
	/// </value>
	bool HasHeader { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether [should show icon].
	/// </summary>
	/// <value>
	///   <c>true</c> if [should show icon]; otherwise, <c>false</c>.
	/// </value>
	bool HasIcon { get; set; }

	/// <summary>
	/// Gets or sets the icon.
	/// </summary>
	/// <value>
	/// The icon.
	/// </value>
	ImageSource? Icon { get; set; }
}
