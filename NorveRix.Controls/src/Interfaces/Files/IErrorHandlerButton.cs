using System.ComponentModel;
using Microsoft.UI.Xaml;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// Interface used for dependency injection, to ensure we get our concrete error handler
/// buttons from the Dependency Container
/// </summary>
[AutomaticConcretionContainerRegistration]
public interface IErrorHandlerButton : INotifyPropertyChanged
{
	/// <summary>
	/// The index of the current button
	/// </summary>
	int ButtonIndex { get; }
}
