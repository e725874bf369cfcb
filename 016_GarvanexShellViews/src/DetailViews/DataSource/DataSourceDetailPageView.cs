/*
 * Lays out the data source's fields in one column and binds them to DataSourceDetailViewModel once
 * the page loads. The connection settings come from the view model's ConfigModel, which varies
 * with the chosen type. When ConfigModel or DataSourceType changes, or all properties are reported
 * changed, the page binds the editors of a kind it has not bound before. It then shows only the
 * editors that kind uses. The one port editor serves both TCP and UDP and has no binding: its
 * value is copied in from the shown model and written back by hand after each edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CentralServer;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.DataSource
{
    /// <summary>
    /// The data source's details page: title, server, profile, the kind of connection and its
    /// settings (serial port, or host and port).
    /// </summary>
    public class DataSourceDetailPageView : DetailPageView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _title;
        private GarvanexIconEditBox _server;
        private GarvanexIconEditBox _profile;
        private GarvanexImageComboBox _type;
        private GarvanexTextBox _portName;
        private GarvanexTextBox _baudRate;
        private GarvanexTextBox _host;
        private GarvanexTextBox _port;
        /// <summary>
        /// Each is set the first time a model of that kind is shown; while it is set,
        /// BindConfigModel adds no further bindings for that kind.
        /// </summary>
        private ComPortConfigViewModel _comPortModel;
        private TcpConfigViewModel _tcpModel;
        private UdpConfigViewModel _udpModel;

        public DataSourceDetailPageView()
        {
            InitializeComponent();
        }

        private DataSourceDetailViewModel DetailViewModel
        {
            get { return (DataSourceDetailViewModel)ViewModel; }
        }

        protected override void OnBindViewModel()
        {
            var vm = DetailViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
            ControlBindings.AddBinding(_server.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.ServerId.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_server.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.ServerId.Image, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_server.GarvanexIconTextEditButton.SimpleButton, vm.SelectServerIdCommand);
            ControlBindings.AddBinding(_profile.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.DataSourceProfileId.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_profile.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.DataSourceProfileId.Image, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_profile.GarvanexIconTextEditButton.SimpleButton, vm.SelectDataSourceProfileIdCommand);
            ControlBindings.AddBinding(_type.ImageComboBoxEdit, x => x.EditValue, vm, x => x.DataSourceType);

            // BindConfigModel runs once here for the model already present, and again after each
            // relevant property change.
            vm.PropertyChanged += ViewModel_PropertyChanged;
            BindConfigModel();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name means all properties changed, so the config model is
            // checked in that case too.
            if (e.PropertyName == "ConfigModel" || e.PropertyName == "DataSourceType" || string.IsNullOrEmpty(e.PropertyName))
                BindConfigModel();
        }

        /// <summary>
        /// Each kind of connection keeps one settings model, so its editors are bound to it the
        /// first time it is shown.
        /// </summary>
        private void BindConfigModel()
        {
            var model = DetailViewModel.ConfigModel;
            if (model is ComPortConfigViewModel && _comPortModel == null)
            {
                _comPortModel = (ComPortConfigViewModel)model;
                ControlBindings.AddBinding(_portName.TextEdit, x => x.Text, _comPortModel, x => x.PortName);
                ControlBindings.AddBinding(_baudRate.TextEdit, x => x.EditValue, _comPortModel, x => x.BaudRate);
            }
            else if (model is TcpConfigViewModel && _tcpModel == null)
            {
                _tcpModel = (TcpConfigViewModel)model;
                ControlBindings.AddBinding(_host.TextEdit, x => x.Text, _tcpModel, x => x.Host);
            }
            else if (model is UdpConfigViewModel && _udpModel == null)
            {
                _udpModel = (UdpConfigViewModel)model;
            }

            // Visibility is reset on every call, even when nothing new was bound: COM shows port
            // name and baud rate, TCP shows host and port, UDP shows port only.
            _portName.Visible = _baudRate.Visible = model is ComPortConfigViewModel;
            _host.Visible = model is TcpConfigViewModel;
            _port.Visible = model is TcpConfigViewModel || model is UdpConfigViewModel;
            // The handler is detached while the value is loaded, so showing a model's port is not
            // written back into a model as an edit. Switching from a TCP model on 5000 to a UDP
            // model on 514 shows 514 and leaves both models as they were. For COM, or a kind not
            // bound yet, 0 is shown.
            _port.TextEdit.EditValueChanged -= Port_EditValueChanged;
            _port.TextEdit.EditValue = _tcpModel != null && model == _tcpModel ? _tcpModel.Port : _udpModel != null && model == _udpModel ? _udpModel.Port : 0;
            _port.TextEdit.EditValueChanged += Port_EditValueChanged;
        }

        /// <summary>
        /// The port editor serves both TCP and UDP; it writes to the model now shown.
        /// </summary>
        private void Port_EditValueChanged(object sender, EventArgs e)
        {
            // A failed parse leaves port at 0: "8080" writes 8080, while "abc" writes 0, which
            // IsPort then rejects.
            int port;
            int.TryParse(Convert.ToString(_port.TextEdit.EditValue), out port);
            // The target is chosen by the model now shown.
            if (DetailViewModel.ConfigModel is TcpConfigViewModel)
                ((TcpConfigViewModel)DetailViewModel.ConfigModel).Port = port;
            else if (DetailViewModel.ConfigModel is UdpConfigViewModel)
                ((UdpConfigViewModel)DetailViewModel.ConfigModel).Port = port;
        }

        /// <summary>
        /// Controls are placed in display order, one auto-sized row each, and the type box offers
        /// only COM, TCP and UDP.
        /// </summary>
        private void InitializeComponent()
        {
            _table = new GarvanexTableLayoutPanel();
            _title = new GarvanexTextBox();
            _server = new GarvanexIconEditBox();
            _profile = new GarvanexIconEditBox();
            _type = new GarvanexImageComboBox();
            _portName = new GarvanexTextBox();
            _baudRate = new GarvanexTextBox();
            _host = new GarvanexTextBox();
            _port = new GarvanexTextBox();
            _table.SuspendLayout();
            SuspendLayout();

            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _table.Dock = DockStyle.Top;
            _table.AutoSize = true;
            _table.Name = "_table";
            var row = 0;
            foreach (Control control in new Control[] { _title, _server, _profile, _type, _portName, _baudRate, _host, _port })
            {
                _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                _table.Controls.Add(control, 0, row++);
                control.Dock = DockStyle.Fill;
                Shared.SimpleDetailPageView.HideDescription(control);
            }
            _table.RowCount = row;

            _title.Name = "_title";
            _title.Caption = Resources.TableView_TitleColumn_Caption;
            _server.Name = "_server";
            _server.Caption = Resources.DataSourceDetailPageView_Server_Caption;
            _server.IconTextEditProperties.ReadOnly = true;
            _server.IsButtonVisible = true;
            _profile.Name = "_profile";
            _profile.Caption = Resources.DataSourceDetailPageView_Profile_Caption;
            _profile.IconTextEditProperties.ReadOnly = true;
            _profile.IsButtonVisible = true;
            _type.Name = "_type";
            _type.Caption = Resources.DataSourceDetailPageView_Type_Caption;
            foreach (DataSourceTypes type in new[] { DataSourceTypes.COM, DataSourceTypes.TCP, DataSourceTypes.UDP })
            {
                _type.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(type.ToString(), type));
            }
            _portName.Name = "_portName";
            _portName.Caption = Resources.DataSourceDetailPageView_PortName_Caption;
            _baudRate.Name = "_baudRate";
            _baudRate.Caption = Resources.DataSourceDetailPageView_BaudRate_Caption;
            _host.Name = "_host";
            _host.Caption = Resources.DataSourceDetailPageView_Host_Caption;
            _port.Name = "_port";
            _port.Caption = Resources.DataSourceDetailPageView_Port_Caption;

            Panel.Controls.Add(_table);
            Name = "DataSourceDetailPageView";
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
