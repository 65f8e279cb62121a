/*
 * Exposes a COM-visible print service that turns XML of prescriptions, orders or transactions into
 * printable items, runs print dialogs and logs what was printed. The constructor hooks an assembly
 * resolver. Load then opens a session from a new CSS server and builds the repositories and
 * services, most of them around that one session. The public print methods parse the XML into
 * IPrintable items and choose a normal, controlled or controlled-35 target for each. They then run
 * a presenter, and on its success callback each printed item is written to the print log and shown
 * in the status bar. Dispose releases the COM session and user.
 */
using System;
using System.Collections.Generic;
using CIA_CSS;
using CSS_User;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Bramelio.FMDateTime;
using Bramelio.FMDateTime.VC;
using System.Xml.Serialization;
using System.Linq;
using EvneZo.Serialization;
using EvneZo.Printing;
using EvneZo.Printing.Swf;
using EvneZo.Templates.VC;
using EvneZo.VC;
using EvneZo.Templates.Mock;
using EvneZo.Mapping;
using EvneZo.Authorization;
using EvneZo.Parameters.VC;
using EvneZo.Templates.Swf;
using EvneZo.Parameters;
using EvneZo.Authorization.VC;
using EvneZo.Messages;
using EvneZo.Messages.Swf;
using System.Xml;
using EvneZo.Templates;
using EvneZo.Swf;

namespace EvneZo
{
  [Guid("9E72F7B1-05B1-4AB3-BC16-0A547272F8CC")]  
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  [ProgId("EvneZoSERVICE.RXGENERATOR")]
  public class EvneZoService : IDisposable  
  {
    ICSS_Session _session;
    ICSS_User _user;

    // FMDateTime
    IFMDateTimeParser _fmdt_parser;
  	IFMDateTimeFormatter _fmdt_formatter;

    IRxPrintLog _print_log;
    IStatusService _status_svc;
    IMessageService _msg_svc;

    // templates
    ISerializer<EvneZo.Templates.Template> _template_serializer;
    // UI
    IFieldRepository _field_repo;
    CurrentDateTimeFieldInstanceFactory _dt_field_inst_factory;
    ITemplateRepository _template_repo;
    ISampleRepository _sample_repo;
    IPreviewer _previewer;
    // order printing
    EvneZo.Printing.IPrinterRepository _printer_repo;
    IPrinterSelectionService _printer_selection_svc;
    IMapper<PrintCommand, System.Drawing.Printing.PrintDocument> _print_mapper;
    IPrintService _order_print_svc;
    IAuthorizationService _auth_svc;

    IParameterEntityRepository _param_entity_repo;

    IParameterSettingRepository<DefaultTemplateEntryParameter, Target> _dflt_template_settings_repo;
    IParameterSettingRepository<DefaultPrinterParameter, Target> _dflt_printer_settings_repo;
    IParameterSettingRepository<MultiplePerPageParameter> _multi_per_page_settings_repo;
    IParameterSettingRepository<PrintPromptParameter> _prompt_settings_repo;

    /// <summary>
    /// Maps the name of a child of the Batch element to its parser and targets; lookups use the
    /// default case-sensitive string comparer, so keys must match element names exactly.
    /// </summary>
    Dictionary<string,AutoPrintableParser> _auto_printable_parsers = new Dictionary<string, AutoPrintableParser>();

    /// <summary>
    /// Pairs an XML-to-printables function with the target used for normal, controlled and
    /// controlled-35 items of one section.
    /// </summary>
    class AutoPrintableParser
    {
      public Func<XmlNode, IEnumerable<IPrintable>> Func { get; set; }
      public Target NormalTarget { get; set; }
      public Target ControlledTarget { get; set; }
      public Target Controlled35Target { get; set; }
    }

    public EvneZoService()
    {
      // Hooked before Load runs so that assemblies its code needs can already be served from
      // embedded resources.
      AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
      Load();
    }

    void Load()
    {
      _auto_printable_parsers["Prescriptions"] = new AutoPrintableParser { 
        Func = GetPrescriptionPrintItems,
        NormalTarget = Target.Prescription,
        ControlledTarget = Target.ControlledPrescription,
        Controlled35Target = Target.Controlled35Prescription,
      };
      
      // Receipts have no controlled-35 target of their own, so controlled-35 transaction items
      // fall back to ControlledReceipt.
      _auto_printable_parsers["Transactions"] = new AutoPrintableParser { 
        Func = GetReceiptPrintItems,
        NormalTarget = Target.Receipt,
        ControlledTarget = Target.ControlledReceipt,
        Controlled35Target = Target.ControlledReceipt,
      };
      
      _auto_printable_parsers["Orders"] = new AutoPrintableParser { 
        Func = GetOrderPrintItems,
        NormalTarget = Target.OrderForSignature,
        ControlledTarget = Target.ControlledOrderForSignature,
        Controlled35Target = Target.Controlled35OrderForSignature,
      };
      
			// FMDateTime
      _fmdt_parser = new FMDateTimeParser();
			_fmdt_formatter = new FMDateTimeFormatter();

      // The server object is only needed to reach the session; it is released right away, while
      // the session is held until Dispose.
      CSS_Server server = new CSS_ServerClass();
      _session = server.Session;
      if (Marshal.IsComObject(server)) Marshal.ReleaseComObject(server);
      // The cast uses as, so _user is null if the found service does not implement ICSS_User.
      _user = _session.FindServiceByCLSID(typeof(UserClass).GUID) as ICSS_User;

      // Authorization service
      _auth_svc = new Authorization.VC.AuthorizationService(_user);

      // One mapper instance is shared by the template repository and the default-template settings
      // repository.
      var type_mapper = new EvneZo.Templates.VC.TargetToAbbreviationStringMapper();
      _template_serializer = new TemplateXmlSerializer(
        new TemplateToTemplateDtoMapper(), new TemplateDtoToTemplateMapper()
      );
      _template_repo = new TemplateRepository(_session, _template_serializer, type_mapper, _fmdt_parser, _fmdt_formatter);
      _field_repo = new FieldRepository();
      // Each printable later gets its own PrintDateTime field instance from this factory, with the
      // current time taken through the session.
      _dt_field_inst_factory = new CurrentDateTimeFieldInstanceFactory("PrintDateTime", new ServerCurrentDateTime(_session));

      // Each settings repository binds one server parameter name; the two with a Target type
      // argument store a separate value per target.
      _prompt_settings_repo = new ParameterSettingRepository<PrintPromptParameter>(
        _session, "BEHORX PRINT PROMPT", new EvneZo.Printing.PrintPromptParameterSerializer()
      );
      _dflt_printer_settings_repo = new ParameterSettingRepository<DefaultPrinterParameter, Target>(
        _session, "BEHORX PRINT FORMAT TYPE", 
        new EvneZo.Printing.PrinterParameterSerializer<DefaultPrinterParameter>(), new TargetToAbbreviationStringMapper()
      );
      // messages
      _msg_svc = new Messages.Swf.MessageService();
      // status
      _status_svc = new VC.StatusService(_session);
      // order printing
      _print_mapper = new PrintCommandToPrintDocumentMapper();
      _order_print_svc = new Swf.PrintService(_print_mapper, new PrintCommandValidator(), _msg_svc);
      // Printer selection reads the default-printer and prompt settings, so those repositories
      // must be built before this call.
      _printer_selection_svc = new PrinterSelectionService(
        new PrintSelector(), 
        _dflt_printer_settings_repo,
        _prompt_settings_repo
      );
      _dflt_template_settings_repo = new ParameterSettingRepository<DefaultTemplateEntryParameter, Target>(
        _session, "BEHORX PRINT FORMATS", new DefaultTemplateEntryParameterSerializer(), type_mapper
      );
      _multi_per_page_settings_repo = new ParameterSettingRepository<MultiplePerPageParameter>(
        _session, "BEHORX PRINT SCRIPT", new Printing.VC.MultiplePerPageParameterSerializer()
      );
      _printer_repo = new EvneZo.Printing.Swf.PrinterRepository(_session);
      _print_log = new RxPrintLog(_session);

      _sample_repo = new SampleRepository(_field_repo);
      _previewer = new Previewer(new EvneZo.Templates.Swf.PreviewView(), _sample_repo);

      _param_entity_repo = new ParameterEntityRepository(_session);
    }

    /// <summary>
    /// The callback receives the chosen reason only if the presenter invokes it.
    /// </summary>
    void SelectPrintReason(Action<PrintReason> callback)
    {
      var presenter = new EvneZo.Printing.PrintReasonChooserPresenter(new Printing.Swf.PrintReasonChooserDialog(), new BasicPrintReasonRepository());
      presenter.Execute(callback);
    }

		/// <summary>
		/// Prints a mixed Batch document in one dialog. Returns true when nothing matched;
		/// otherwise returns true only if the presenter calls the success callback before Execute
		/// returns.
		/// </summary>
		public bool PrintOrders(string xml)
		{
      var printables = AutoDetectPrintables(xml);
      if(!printables.Any())
      {
        return true;
      }
      bool ret = false;
      var presenter = new BatchPrintDialogPresenter(
        new BatchPrintDialog(),
        _session,
      	_order_print_svc,
      	_printer_repo,
      	_template_repo,
        _dflt_printer_settings_repo,
        _dflt_template_settings_repo,
      	_prompt_settings_repo,
      	_multi_per_page_settings_repo
      );
      presenter.Execute(printables, (printer, items) =>
      {
        ret = true;
        // Items are grouped by target so each group is logged under its own target; items printed
        // here are never logged with a print reason.
        foreach (var group in items.GroupBy(i=>i.Target))
        {
          OnSuccessfulPrint(printer, group, group.Key, null);
        }
      });
      return ret;
		}

		public bool PrintPrescription(string rx_xml)
		{
      return PrintTargetRxType(
        Target.Prescription,
        Target.ControlledPrescription,
        Target.Controlled35Prescription,
        GetPrintableItems(rx_xml, Target.Prescription)
      );
		}

		public bool PrintOrderForSignature(string rx_xml)
		{
      return PrintTargetRxType(
        Target.OrderForSignature,
        Target.ControlledOrderForSignature,
        Target.Controlled35OrderForSignature,
        GetPrintableItems(rx_xml, Target.OrderForSignature)
      );
		}

		public bool PrintReceipt(string rx_xml)
		{
      return PrintTargetRxType(
        Target.Receipt,
        Target.ControlledReceipt,
        Target.ControlledReceipt,
        GetPrintableItems(rx_xml, Target.Receipt)
      );
		}

		public void EditTemplates()
		{
			// Dates typed into the editor are tried first by the standard parser, then by the
			// server FM parser wrapped in the midnight quirk parser.
			var presenter = new TemplateEditorPresenter(
				new TemplateEditorDialog(
					new CompoundDateTimeParser(
						new IDateTimeParser[] {
							new StandardDateTimeParser(),
							new MidnightQuirkFMDateTimeParser(
								new ServerFMDateTimeParser(_session, _fmdt_parser)
							)
						}
					)
				),
			  _field_repo,
			  _template_serializer,
        new TargetToTemplateTypeMapper(),
        _template_repo,
        _previewer
			);
			presenter.Execute();
		}

    public void EditPrinterPreferences()
    {
      var presenter = new PrinterPreferencesPresenter(
        new PrinterPreferencesDialog(_param_entity_repo),
        new TargetToTemplateTypeMapper(),
        _dflt_printer_settings_repo,
    	  _prompt_settings_repo,
        _auth_svc
    	);
      presenter.Execute();
    }

    bool PrintTargetRxType(Target normalTarget, Target controlledTarget, Target controlled35Target, IEnumerable<IPrintable> printables)
		{
      // When any item needs a reason, the reason is asked for first and printing happens inside
      // the chooser callback; if that callback never runs, false is returned.
      if(printables.Any(p => p.NeedsReason()))
      {
        bool ret = false;
        SelectPrintReason(r => ret = PrintTargetRxType(normalTarget, controlledTarget, controlled35Target, printables, r));
        return ret;
      }
      return PrintTargetRxType(normalTarget, controlledTarget, controlled35Target, printables, null);
		}

		bool PrintTargetRxType(Target normalTarget, Target controlledTarget, Target controlled35Target, IEnumerable<IPrintable> printables, PrintReason reason)
		{
      var presenter = new CustomPrintDialogPresenter(
        new CustomPrintDialog(_print_mapper),
        _order_print_svc,
			  _printer_repo,
			  _template_repo,
			  _prompt_settings_repo,
			  _dflt_template_settings_repo,
			  _dflt_printer_settings_repo,
			  _multi_per_page_settings_repo
      );
      bool ret = false;
      presenter.Execute(
        printables,
        normalTarget,
        controlledTarget, 
        controlled35Target,
        (printer, items) =>
        {
          ret = true;
          // Every printed item is logged under normalTarget, whichever of the three targets it was
          // printed with.
          OnSuccessfulPrint(printer, items, normalTarget, reason);
        }
      );

      return ret;
    }

    /// <summary>
    /// Serves assembly requests from resources embedded in this assembly, named as this assembly's
    /// name, a dot, the requested simple name and .dll; a request for "Foo, Culture=neutral" from
    /// an assembly named Host looks for Host.Foo.dll.
    /// </summary>
    System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
      var names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
      Console.WriteLine(names);
      string dllName = Assembly.GetExecutingAssembly().GetName().Name + "."
            + new AssemblyName(args.Name).Name + ".dll";
      using (Stream stream = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(dllName))
      {
          // Returning null tells the runtime this handler cannot supply the assembly.
          if (stream == null)
              return null;
          // The whole resource is read into a byte array and the assembly is loaded from those
          // bytes.
          byte[] block = new byte[stream.Length];
          stream.Read(block, 0, block.Length);
          return Assembly.Load(block);
      }
    }

    /// <summary>
    /// The paths are relative to the document node, so they match only the root element. That root
    /// is Orders for OrderForSignature, Transactions for Receipt and Prescriptions for any other
    /// target; a root with another name yields an empty array.
    /// </summary>
    IEnumerable<IPrintable> GetPrintableItems(string rx_xml, Target target)
    {
      var doc = new XmlDocument();
      doc.LoadXml(rx_xml);
      Tuple<string, Func<XmlNode, IEnumerable<IPrintable>>> tuple = null;
      switch (target)
      {
        case Target.OrderForSignature:
          tuple = Tuple.Create<string, Func<XmlNode, IEnumerable<IPrintable>>>("./Orders", GetOrderPrintItems);
          break;
        case Target.Receipt:
          tuple = Tuple.Create<string, Func<XmlNode, IEnumerable<IPrintable>>>("./Transactions", GetReceiptPrintItems);
          break;
        default:
          tuple = Tuple.Create<string, Func<XmlNode, IEnumerable<IPrintable>>>("./Prescriptions", GetPrescriptionPrintItems);
          break;
      }

      return tuple == null ? new IPrintable[]{} :
        doc.SelectNodes(tuple.Item1).Cast<XmlNode>()
          .SelectMany(n => tuple.Item2(n)).ToArray();
    }

    /// <summary>
    /// Order items carry a fixed header and an empty footer.
    /// </summary>
    IEnumerable<IPrintable> GetOrderPrintItems(XmlNode node)
    {
      return GetPrintItemsForXPath(node, "./Order", 
                                   new Header("In-house pharmacy use only.  Not for outside pharmacy dispensing."),
                                   new Footer(""));
    }

    IEnumerable<IPrintable> GetPrescriptionPrintItems(XmlNode node)
    {
      return GetPrintItemsForXPath(node, "./Prescription", null, null);
    }

    /// <summary>
    /// Builds one printable per matching child, keyed by its DrugName field, each with a fresh
    /// PrintDateTime instance; ToArray fixes the items so enumerating the result again does not
    /// rebuild them.
    /// </summary>
    IEnumerable<IPrintable> GetPrintItemsForXPath(XmlNode node, string xpath, Header header, Footer footer)
    {
      return node.SelectNodes(xpath).Cast<XmlNode>().Select(n => {
        XmlNodePrintable ret = new XmlNodePrintable(n, "DrugName", _dt_field_inst_factory.Create());
        ret.Header = header;
        ret.Footer = footer;
        return ret;
      }).ToArray();
    }

    /// <summary>
    /// Builds one item per Transaction child. The Transactions node also yields a patient-level
    /// item keyed by PatientName, whose fields fill in any field a transaction lacks; on a key
    /// clash the transaction keeps its own value.
    /// </summary>
    IEnumerable<IPrintable> GetReceiptPrintItems(XmlNode node)
    {
      Header header = new Header("Copy for informational purposes.  Not for dispensing.");
      Footer footer = new Footer("Copy for informational purposes.  Not for dispensing.");
      // When called with the Transactions element itself, "." selects it; otherwise the absolute
      // path looks for a Transactions root element.
      var first_item_one_time_items = node.SelectNodes(node.NodeType == XmlNodeType.Element && node.Name.CompareTo("Transactions") == 0 ? "." : "/Transactions").Cast<XmlNode>().Select(n => {
        var ret = new XmlNodePrintable(n, "PatientName", _dt_field_inst_factory.Create());
        ret.Header = header;
        ret.Footer = footer;
        return ret;
      }).ToArray();
      var transactions = node.SelectNodes("./Transaction").Cast<XmlNode>().Select(n => {
        var ret = new XmlNodePrintable(n, "DrugName", _dt_field_inst_factory.Create());
        ret.Header = header;
        ret.Footer = footer;
        return ret;
      }).ToArray();
      foreach(var t in transactions)
      {
        // Only the first patient-level item is used as the source of shared fields.
        foreach(var k in first_item_one_time_items[0].FieldDictionary)
        {
          if(!t.FieldDictionary.ContainsKey(k.Key))
          {
              t.FieldDictionary.Add(k.Key, k.Value);
          }
        }
      }
      return transactions;
    }

    /// <summary>
    /// Writes one log entry per printed item and updates the status; the reason is passed only for
    /// items that need one, and the others are logged with null.
    /// </summary>
    void OnSuccessfulPrint(EvneZo.Printing.Printer printer, IEnumerable<PrintItem> items, Target target, PrintReason reason)
    {
      foreach (var printed in items)
        {
          _print_log.LogPrint(printed.Item, target, printer, printed.Item.NeedsReason() ? reason : null);
          ShowPrintStatus(printed.Item);
        }
    }

    /// <summary>
    /// Missing OrderID or DrugName fields show as "?"; for example, OrderID 123 with no DrugName
    /// gives "Order 123 for ? has been printed."
    /// </summary>
    void ShowPrintStatus(IPrintable printable)
    {
      var order_id = printable["OrderID"];
      var drug_name = printable["DrugName"];
      var order_id_text = order_id != null ? order_id.Text : "?";
      var drug_name_text = drug_name != null ? drug_name.Text : "?";
      _status_svc.SetStatus(string.Format("Order {0} for {1} has been printed.", order_id_text, drug_name_text));
    }

    /// <summary>
    /// Reads each child of the root Batch element, picks a parser by element name and drops names
    /// without one. Each item's target is chosen by checking IsControlled before IsControlled35, so
    /// an item that is both gets the controlled target.
    /// </summary>
    IEnumerable<Tuple<IPrintable,Target>> AutoDetectPrintables(string xml)
    {
      var doc = new XmlDocument();
      doc.LoadXml(xml);
      return doc.SelectNodes("/Batch/*").Cast<XmlNode>().Select(n => new { Node = n, Parser = _auto_printable_parsers.GetOrDefault(n.Name, null) })
        .Where(n => n.Parser != null)
        .SelectMany(i => i.Parser.Func(i.Node).Select(p => Tuple.Create(p, p.IsControlled() ? i.Parser.ControlledTarget : 
          p.IsControlled35() ? i.Parser.Controlled35Target : i.Parser.NormalTarget))).ToArray();
    }

		/// <summary>
		/// Releases the COM references and unhooks the assembly resolver. Disposing twice is
		/// harmless because the fields are nulled.
		/// </summary>
		public void Dispose()
		{
			AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
			if (_session != null)
			{
				if (Marshal.IsComObject(_session)) Marshal.ReleaseComObject(_session);
				_session = null;
			}
			if (_user != null)
			{
				if (Marshal.IsComObject(_user)) Marshal.ReleaseComObject(_user);
				_user = null;
			}
		}
	}
}
