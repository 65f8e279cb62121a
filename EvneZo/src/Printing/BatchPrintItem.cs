/*
 * Pairs one printable item with the templates it may use, and carries the template and printer
 * chosen for it. Setting either choice raises PropertyChanged so listeners see the change.
 * Printable and Templates are fixed at construction, and both choices start at their defaults.
 */
using System.Collections.Generic;
using System.ComponentModel;
using EvneZo.Templates;

namespace EvneZo.Printing
{
    public class BatchPrintItem : INotifyPropertyChanged
    {
        private TemplateEntry _template;
        private Printer? _printer;

        public event PropertyChangedEventHandler PropertyChanged;

        public IPrintable Printable
        {
            get;
            private set;
        }
        
        public IEnumerable<TemplateEntry> Templates
        {
            get;
            private set;
        }
        
        public TemplateEntry SelectedTemplate
        {
            set
            {
                _template = value;
                // The null check skips raising the event when there are no subscribers. The event
                // fires on every set, even when the value is unchanged.
                if (PropertyChanged != null)
                {
                    // This string must match the property name for listeners that filter by name.
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTemplate"));
                }
            }
            get
            {
                return _template;
            }
        }
        
        public Printer? SelectedPrinter
        {
            set
            {
                _printer = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedPrinter"));
                }
            }
            get
            {
                return _printer;
            }
        }

        public BatchPrintItem(IPrintable printable, IEnumerable<TemplateEntry> templates)
        {
            Printable = printable;
            Templates = templates;
        }
    }
}
