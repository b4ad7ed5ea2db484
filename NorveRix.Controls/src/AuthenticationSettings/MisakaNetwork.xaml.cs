/*
 * WinUI user control that loads its XAML layout and holds an IXeTokenManager assigned by callers
 * through Context.
 */
using NorveRix.Management.Interfaces.Managers;
using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.AuthenticationSettings
{
    [ExcludeFromCodeCoverage]
    public sealed partial class MisakaNetwork : Microsoft.UI.Xaml.Controls.UserControl
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public IXeTokenManager Context { get; set; }

        public MisakaNetwork()
        {
            InitializeComponent();
        }

    }
}
