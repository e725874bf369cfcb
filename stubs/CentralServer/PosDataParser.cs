// Stand-in for the central server's client API: the parser that turns the raw data of a POS data
// source into lines, applying a data source profile's rules (line separator, character set,
// static header, transaction start/end, field mappings, redaction).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CentralServer
{
    /// <summary>One line of POS data after the profile's rules were applied.</summary>
    public class PosData
    {
        public PosData()
        {
            Variables = new Dictionary<string, string>();
        }

        public string DataId { get; set; }
        public PosConfigRuleFlags Flags { get; set; }
        public string Text { get; set; }
        public IDictionary<string, string> Variables { get; private set; }
    }

    public class PosDataParser : IDisposable
    {
        private readonly DataSourceProfilePosConfig _config;

        public PosDataParser(DataSourceProfilePosConfig config)
        {
            _config = config ?? new DataSourceProfilePosConfig();
        }

        /// <summary>A pattern rule must hold a valid regular expression; a plain rule any non-empty text.</summary>
        public static bool ValidateRule(DataSourceProfilePosConfig.Rule rule, out string error)
        {
            error = null;
            if (rule == null || string.IsNullOrEmpty(rule.Text))
            {
                error = "The rule has no text.";
                return false;
            }
            if (!IsPattern(rule))
                return true;
            try
            {
                new Regex(rule.Text, GetOptions(rule));
                return true;
            }
            catch (ArgumentException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        public IList<PosData> ProcessData(byte[] data)
        {
            var result = new List<PosData>();
            if (data == null || data.Length == 0)
                return result;

            var encoding = _config.CharacterSet > 0 ? Encoding.GetEncoding(_config.CharacterSet) : Encoding.Default;
            var text = encoding.GetString(data);
            var separator = string.IsNullOrEmpty(_config.LineSeparator) ? "\n" : _config.LineSeparator;
            var rules = _config.Rules ?? new List<DataSourceProfilePosConfig.Rule>();
            var header = rules.FirstOrDefault(x => x.Flags.HasFlag(PosConfigRuleFlags.StaticHeader));

            foreach (var rawLine in text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                var line = rawLine.TrimEnd('\r', '\n');
                if (header != null && !string.IsNullOrEmpty(header.Text))
                {
                    if (line.StartsWith(header.Text, StringComparison.Ordinal))
                        line = line.Substring(header.Text.Length);
                    else if (header.Flags.HasFlag(PosConfigRuleFlags.VerifyStaticHeader))
                        continue;
                }

                var item = new PosData { Text = line };
                foreach (var rule in rules)
                {
                    if (string.IsNullOrEmpty(rule.Text))
                        continue;
                    var match = Match(rule, line);
                    if (match == null)
                        continue;

                    if (rule.Flags.HasFlag(PosConfigRuleFlags.TransactionStart))
                        item.Flags |= PosConfigRuleFlags.TransactionStart;
                    if (rule.Flags.HasFlag(PosConfigRuleFlags.TransactionEnd))
                        item.Flags |= PosConfigRuleFlags.TransactionEnd;
                    if (rule.Flags.HasFlag(PosConfigRuleFlags.IsRedacted))
                        item.Text = item.Text.Replace(match, new string('*', match.Length));
                    if ((rule.Flags.HasFlag(PosConfigRuleFlags.FieldMapping) || rule.Flags.HasFlag(PosConfigRuleFlags.IsMapping))
                        && !string.IsNullOrEmpty(rule.VariableName))
                    {
                        item.Variables[rule.VariableName] = match;
                        item.Flags |= PosConfigRuleFlags.FieldMapping;
                        if (item.DataId == null)
                            item.DataId = rule.VariableName;
                    }
                }
                result.Add(item);
            }
            return result;
        }

        public void Dispose()
        {
        }

        /// <summary>The matched value: the first group of a pattern (or the whole match), or the text that follows a plain rule's text.</summary>
        private static string Match(DataSourceProfilePosConfig.Rule rule, string line)
        {
            if (IsPattern(rule))
            {
                Match m;
                try
                {
                    m = Regex.Match(line, rule.Text, GetOptions(rule));
                }
                catch (ArgumentException)
                {
                    return null;
                }
                if (!m.Success)
                    return null;
                return m.Groups.Count > 1 ? m.Groups[1].Value : m.Value;
            }
            var comparison = rule.Flags.HasFlag(PosConfigRuleFlags.CaseInsensitive) || rule.Flags.HasFlag(PosConfigRuleFlags.IgnoreCase)
                ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var index = line.IndexOf(rule.Text, comparison);
            if (index < 0)
                return null;
            var rest = line.Substring(index + rule.Text.Length).Trim();
            return rest.Length > 0 ? rest : rule.Text;
        }

        private static bool IsPattern(DataSourceProfilePosConfig.Rule rule)
        {
            return rule.Flags.HasFlag(PosConfigRuleFlags.Pattern) || rule.Flags.HasFlag(PosConfigRuleFlags.IsRegExp);
        }

        private static RegexOptions GetOptions(DataSourceProfilePosConfig.Rule rule)
        {
            return rule.Flags.HasFlag(PosConfigRuleFlags.CaseInsensitive) || rule.Flags.HasFlag(PosConfigRuleFlags.IgnoreCase)
                ? RegexOptions.IgnoreCase : RegexOptions.None;
        }
    }
}
