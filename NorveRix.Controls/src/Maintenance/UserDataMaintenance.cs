/*
 * A WinUI user control that holds a maintenance context and raises PropertyChanged when that
 * context is replaced, so bindings can follow it. The setter passes the raise to
 * PropertyChangedNotificationInterceptor rather than firing the event itself.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.Maintenance;

[ExcludeFromCodeCoverage]
public sealed partial class UserDataMaintenance : UserControl, INotifyPropertyChanged
{
    private UserDataMaintenanceContext? _userDataContext;
    
    public UserDataMaintenance()
    {
        InitializeComponent();
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    
    public UserDataMaintenanceContext? UserDataContext
    {
        get => _userDataContext;
        set
        {
            // Assigning the same instance again, or null when already null, raises nothing.
            if (Equals(_userDataContext, value)) return;
            _userDataContext = value;
            OnPropertyChanged();
        }
    }

    private void RaisePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // CallerMemberName supplies "UserDataContext" from the setter; the event is raised only if
        // the interceptor runs this callback.
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName);
    }
}
