/*
 * Holds a shared snapshot of a network connection (status, connected flag, sent and received
 * message counts, and the time of the last connection change) and notifies listeners when any of
 * these change. Each setter returns early when the new value equals the stored one, so events fire
 * only on real changes. IsConnected also raises ConnectionStatusChanged, and
 * LastConnectionStatusChange keeps a formatted string copy in step. Setters are internal, so only
 * code in this assembly updates the state while others observe it.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.MisakaNetwork
{
    /// <summary>
    /// Registered as a singleton, so every consumer resolving it from the container shares one set
    /// of state and events.
    /// </summary>
    [AutomaticContainerRegistration(typeof(NetworkConnectionMonitor), ServiceReuse.Singleton)]
    public class NetworkConnectionMonitor : INotifyPropertyChanged
    {
        public event EventHandler<bool>? ConnectionStatusChanged;
        public event PropertyChangedEventHandler? PropertyChanged;

        public NetworkConnectionMonitor()
        {
            // Most of these values equal the field defaults, so those setters return without
            // raising events; the string is the exception, replacing the null field with an empty
            // string.
            Status = NetworkStatus.Disconnected;
            IsConnected = false;
            MessagesSent = 0;
            MessagesReceived = 0;
            LastConnectionStatusChangeString = string.Empty;
        }

        private bool _isConnected;
        public bool IsConnected
        {
            get => _isConnected;
            internal set
            {
                if (_isConnected == value)
                {
                    return;
                }

                _isConnected = value;
                OnPropertyChanged();
                // Fires after PropertyChanged, passing the new connected value.
                ConnectionStatusChanged?.Invoke(this, value);
            }
        }

        private DateTime _lastConnectionStatusChange;
        public DateTime LastConnectionStatusChange
        {
            get => _lastConnectionStatusChange;
            internal set
            {
                if (_lastConnectionStatusChange.Equals(value))
                {
                    return;
                }

                _lastConnectionStatusChange = value;
                OnPropertyChanged();
                // Runs after the date's own notification, so listeners see two PropertyChanged
                // events: the date first, then the string.
                LastConnectionStatusChangeString = _lastConnectionStatusChange.ToMimetoStandardDateTime();
            }
        }

        private string _lastConnectionStatusChangeString;
        public string LastConnectionStatusChangeString
        {
            get => _lastConnectionStatusChangeString;
            // Only changed through LastConnectionStatusChange or the constructor, which keeps it
            // matching the date.
            private set
            {
                if (_lastConnectionStatusChangeString == value)
                {
                    return;
                }

                _lastConnectionStatusChangeString = value;
                OnPropertyChanged();
            }
        }

        private int _messagesReceived;
        public int MessagesReceived
        {
            get => _messagesReceived;
            internal set
            {
                if (_messagesReceived == value)
                {
                    return;
                }

                _messagesReceived = value;
                OnPropertyChanged();
            }
        }

        private int _messagesSent;
        public int MessagesSent
        {
            get => _messagesSent;
            internal set
            {
                if (_messagesSent == value)
                {
                    return;
                }

                _messagesSent = value;
                OnPropertyChanged();
            }
        }

        private NetworkStatus _status;
        public NetworkStatus Status
        {
            get => _status;
            internal set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName supplies the calling setter's property name when none is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = default)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
