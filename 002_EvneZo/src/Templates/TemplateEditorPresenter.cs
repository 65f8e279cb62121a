using System;
using EvneZo.Mapping;
using EvneZo.Serialization;

namespace EvneZo.Templates
{
    /// <summary>
    /// Drives the template editor dialog over the template and field repositories.
    /// </summary>
    internal class TemplateEditorPresenter : ITemplateEditorDialogObserver
    {
        private ITemplateEditorDialog _dlg;
        private IFieldRepository _field_repo;
        private ISerializer<Template> _serializer;
        private IMapper<Target, TemplateType> _type_mapper;
        private ITemplateRepository _template_repo;
        private IPreviewer _previewer;

        public TemplateEditorPresenter(
            ITemplateEditorDialog dialog,
            IFieldRepository fieldRepository,
            ISerializer<Template> serializer,
            IMapper<Target, TemplateType> targetToTemplateTypeMapper,
            ITemplateRepository templateRepository,
            IPreviewer previewer)
        {
            _dlg = dialog;
            _field_repo = fieldRepository;
            _serializer = serializer;
            _type_mapper = targetToTemplateTypeMapper;
            _template_repo = templateRepository;
            _previewer = previewer;
        }

        public void Execute()
        {
        }

        public void PreviewActivated() { }
        public void OkActivated() { }
        public void CancelActivated() { }
        public void ImportActivated() { }
        public void ExportActivated() { }
        public void MarkInactiveActivated() { }
        public void AddFreeTextActivated() { }
        public void TemplateTypeUnselected() { }
        public void TemplateTypeSelected(TemplateType template) { }
        public void TemplateEntryUnselected() { }
        public void TemplateEntrySelected(TemplateEntry entry) { }
        public void ActiveOnChanged(DateTime? active_on) { }
        public void FontChanged(string font, float emSize) { }
        public void PageWidthChanged(float newWidth) { }
        public void PageHeightChanged(float newHeight) { }
        public void TopMarginChanged(float newVal) { }
        public void BottomMarginChanged(float newVal) { }
        public void LeftMarginChanged(float newVal) { }
        public void RightMarginChanged(float newVal) { }
        public void FieldEnabled(int index, string fieldId) { }
        public void FieldDisabled(int index, string fieldId) { }
        public void FieldLabelChanged(int index, string label, string fieldId) { }
        public void FieldLineChanged(int index, int line, string fieldId) { }
        public void FieldColumnChanged(int index, int column, string fieldId) { }
    }
}
