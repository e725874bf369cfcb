using System;
using CentralServer;
using Garvanex.D2D.LayoutTemplate;
using Garvanex.Infrastructure.Serialization;

namespace Garvanex.Shell.Views.DetailViews.LayoutTemplate
{
    /// <summary>
    /// The cells page of a layout template: the template's scene, read from and written to its
    /// UIData. The page's view edits <see cref="Data"/> in place through its controller.
    /// </summary>
    public class LayoutTemplateCellsViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        private CentralServer.LayoutTemplate _resource;
        private string _loaded;

        public LayoutTemplateCellsViewModel()
        {
            RegisterGetIsChangedDelegate(() => Data != null && GetUiData() != _loaded);
        }

        public LayoutTemplateData Data { get; private set; }

        /// <summary>Raised when a template is loaded, so the page shows its scene.</summary>
        public event EventHandler Loaded;

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = (CentralServer.LayoutTemplate)resource;
            LayoutTemplateUiData uiData;
            // A template with no stored cells starts as one cell.
            if (!_resource.UIData.TryDeserializeXml(out uiData) || uiData.Cells.Count == 0)
                uiData = new LayoutTemplateUiData { Cells = { new SharpDX.Rectangle(0, 0, 1, 1) } };
            Data = uiData.ToData();
            _loaded = GetUiData();
            Loaded?.Invoke(this, EventArgs.Empty);
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            _resource.UIData = GetUiData();
        }

        private string GetUiData()
        {
            return LayoutTemplateUiData.FromData(Data).SerializeXml();
        }
    }
}
