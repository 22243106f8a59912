// Stands in for the Gecko browser engine's event arguments, which are not rebuilt.
using System;
using System.ComponentModel;

namespace Gecko.Events
{
    public partial class GeckoNavigatingEventArgs : CancelEventArgs
    {
        public GeckoNavigatingEventArgs(Uri uri) { Uri = uri; }
        public Uri Uri { get; private set; }
    }

    public partial class GeckoNavigatedEventArgs : EventArgs
    {
        public GeckoNavigatedEventArgs(Uri uri) { Uri = uri; }
        public Uri Uri { get; private set; }
    }

    public partial class GeckoDocumentCompletedEventArgs : EventArgs
    {
        public GeckoDocumentCompletedEventArgs(Uri uri) { Uri = uri; }
        public Uri Uri { get; private set; }
    }

    public partial class GeckoNavigationErrorEventArgs : EventArgs
    {
        public GeckoNavigationErrorEventArgs(Uri uri, Exception error) { Uri = uri; Error = error; }
        public Uri Uri { get; private set; }
        public Exception Error { get; private set; }
    }
}

namespace Gecko
{
    public partial class GeckoNSSErrorEventArgs : EventArgs
    {
        public GeckoNSSErrorEventArgs(Uri uri, Certificates.Certificate certificate) { Uri = uri; Certificate = certificate; }
        public Uri Uri { get; private set; }
        public Certificates.Certificate Certificate { get; private set; }
    }

    public partial class DomMouseEventArgs : EventArgs
    {
        public DomMouseEventArgs(bool ctrlKey) { CtrlKey = ctrlKey; }
        public bool CtrlKey { get; private set; }
        public bool Handled { get; set; }
    }

    public partial class CertOverrideEventArgs : EventArgs
    {
        public CertOverrideEventArgs(Uri uri, Certificates.Certificate certificate) { Uri = uri; Certificate = certificate; }
        public Uri Uri { get; private set; }
        public Certificates.Certificate Certificate { get; private set; }
    }
}
