/*
 * Reads and writes templates through session remote procedure calls, with one call name each for
 * listing, fetching and storing. The injected mapper turns targets into strings, and an unmapped
 * target gives an empty list on read and an exception on save. Listing parses caret-delimited
 * lines into entries and drops inactive ones. Fetching deserializes the returned text into a
 * template. Saving serializes a template into lines and sends them with the entry's name, target
 * and active date, and marking inactive reuses the store call with no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIA_CSS;
using EvneZo.Serialization;
using EvneZo.Mapping;
using Bramelio.FMDateTime.VC;

namespace EvneZo.Templates.VC
{
    internal class TemplateRepository : ITemplateRepository
    {
        private const string LIST_RPC = "BEHORXFM GETLIST";
        private const string SET_RPC = "BEHORXFM SETTEMPL";
        private const string GET_RPC = "BEHORXFM GETTEMPL";

        private ICSS_Session _session;
        private ISerializer<Template> _serializer;
        private IMapper<Target, String> _target_mapper;
        private IFMDateTimeParser _fmdt_parser;
        private IFMDateTimeFormatter _fmdt_formatter;

        public IEnumerable<TemplateEntry> GetAll(Target target)
        {
            var target_str = _target_mapper.Map(target);
            // An unmapped target returns an empty result without calling the session.
            if (String.IsNullOrEmpty(target_str)) return new TemplateEntry[] { };
            return _session.CallRPCList(LIST_RPC, new object[] { target_str })
                .ParseMultilineToEnumerable()
                .Select(str => Parse(target, str))
                .Where(t => t != null)
                .Where(t => !t.InactiveOn.HasValue);
        }

        private const int ID_IDX = 0;
        private const int ACTIVE_ON_IDX = 2;
        private const int INACTIVE_ON_IDX = 3;
        /// <summary>
        /// Needs at least two caret fields. The first field serves as both identifier and name, and
        /// dates are parsed only when their fields exist, so "A^B" gives an entry with no dates.
        /// </summary>
        private TemplateEntry Parse(Target target, string s)
        {
            var arr = s.Split('^');
            if (arr == null || arr.Length < 2) return null;

            var r = TemplateEntry.CreateExisting(arr[ID_IDX], target, arr[ID_IDX]);
            if (arr.Length >= 3) r.ActiveOn = _fmdt_parser.Parse(arr[ACTIVE_ON_IDX]);
            if (arr.Length >= 4) r.InactiveOn = _fmdt_parser.Parse(arr[INACTIVE_ON_IDX]);

            return r;
        }

        public Template Get(TemplateEntry entry)
        {
            if (entry == null) throw new ArgumentNullException("entry");
            var raw = _session.CallRPCList(GET_RPC, entry.Name);
            // Renames message-id keys to reference-id keys before the text reaches the serializer.
            if (raw.Contains(Keys.XmlFields.MessageId))
                raw = raw.Replace(Keys.XmlFields.MessageId, Keys.XmlFields.RxRefId);
            if (raw.Contains(Keys.XmlFields.MessageIdLabel))
                raw = raw.Replace(Keys.XmlFields.MessageIdLabel, Keys.XmlFields.RxRefIdLabel);
            return _serializer.Deserialize(raw.ParseMultilineToString());

        }

        public void Save(TemplateEntry entry, Template template)
        {
            var data_arr = _serializer.Serialize(template).ToRpcArray();
            var target_str = _target_mapper.Map(entry.Target);
            if (String.IsNullOrEmpty(target_str)) throw new ArgumentException("Template entry target not supported", "entry");
            if (entry.ActiveOn == null) throw new ArgumentException("Template entry must have an active on date/time.");
            // The payload order is the name, the count of data lines, two header strings carrying
            // the target and the formatted active date, and then the data lines.
            var data = new object[] { entry.Name, data_arr.Length, new string[] { ".02\x01" + target_str, ".03\x01" + _fmdt_formatter.Format(entry.ActiveOn.Value) }, data_arr };
            _session.CallRPCList(SET_RPC, data);
        }

        public void MarkInactive(TemplateEntry entry)
        {
            // Sends a zero line count with no data lines.
            _session.CallRPCList(SET_RPC, new object[] { entry.Name, 0 });
        }

        internal TemplateRepository(ICSS_Session session, ISerializer<Template> serializer, IMapper<Target, String> target_mapper, IFMDateTimeParser fmdt_parser, IFMDateTimeFormatter fmdt_formatter)
        {
            _session = session;
            _serializer = serializer;
            _target_mapper = target_mapper;
            _fmdt_parser = fmdt_parser;
            _fmdt_formatter = fmdt_formatter;
        }
    }
}
