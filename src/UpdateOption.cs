/*
 * Holds the settings that UpdateSystem checks and passes to mainform. Each property is a plain
 * field-backed getter and setter with no checks of its own. UpdateSystem.ValidateConfiguration
 * enforces which combinations are required and may change some values.
 */
using System;
using System.Drawing;
using System.Net;
using System.Xml.Serialization;

namespace smartUpdate
{
    public class UpdateOption
    {
        /// <summary>
        /// In StartUpdate, Silent shows the form without blocking, and the other modes show it as a
        /// modal dialog.
        /// </summary>
        public enum Modus { Normal, Force, Silent }
        /// <summary>
        /// NoProxy makes validation clear Proxy, and CustomProxy makes validation throw if Proxy is
        /// null.
        /// </summary>
        public enum ProxyModus { Default, NoProxy, CustomProxy }
        #region "Parameter"
        /// <summary>
        /// Required: validation throws when it is null. HiddenSearch reads the release version from
        /// the first line of the text at this address.
        /// </summary>
        Uri _Updateuri;
        public Uri UpdateUri
        {
            get { return _Updateuri; }
            set { _Updateuri = value; }
        }
        /// <summary>
        /// Required only when IncludeChangelog is true.
        /// </summary>
        Uri _Changelog;
        public Uri ChangeLog
        {
            get { return _Changelog; }
            set { _Changelog = value; }
        }
        /// <summary>
        /// When left null, validation fills it from Application.ProductVersion. IsNewer compares it
        /// as dot-separated integers, so any non-numeric part makes the comparison throw.
        /// </summary>
        private string _ApVer;
        public string ApplicationVersion
        {
            get
            { return _ApVer; }
            set { _ApVer = value; }
        }
        private bool _AllowCancel;
        public bool AllowCancel
        {
            get { return _AllowCancel; }
            set { _AllowCancel = value; }
        }
        private bool _includeChangelog;
        public bool IncludeChangelog
        {
            get { return _includeChangelog; }
            set { _includeChangelog = value; }
        }
        /// <summary>
        /// Required: validation throws when it is null.
        /// </summary>
        Icon _appIcon;
        public Icon ApplicationIcon
        {
            get { return _appIcon; }
            set { _appIcon = value; }
        }
        Modus _UpdModus;
        public Modus UpdateModus
        {
            get { return _UpdModus; }
            set { _UpdModus = value; }
        }
        private ProxyModus _proxyMode;
        public ProxyModus ProxySetting
        {
            get { return _proxyMode; }
            set { _proxyMode = value; }
        }
        WebProxy _proxy;
        public WebProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }
        /// <summary>
        /// When true, validation writes its findings to the ReportViewer desktop file.
        /// </summary>
        private bool _debugmode;
        public bool DebugMode
        {
            get { return _debugmode; }
            set { _debugmode = value; }
        }
        private bool _reportSystemUsage;
        public bool ReportSystemUsage
        {
            get { return _reportSystemUsage; }
            set { _reportSystemUsage = value; }
        }
        /// <summary>
        /// Required only when ReportSystemUsage is true.
        /// </summary>
        private Uri _reportUri;
        public Uri ReportSystemUri
        {
            get { return _reportUri; }
            set { _reportUri = value; }
        }
        #endregion

        /// <summary>
        /// The URIs and the icon stay null here, so validation fails until the caller sets
        /// UpdateUri and ApplicationIcon.
        /// </summary>
        public UpdateOption()
        {
            UpdateModus = Modus.Normal;
            ProxySetting = ProxyModus.Default;
            DebugMode = false;
        }

    }
}
