/*
 * Edits a data source profile. Raw received bytes are decoded with the chosen code page into Text,
 * and the line ending is kept either as a built-in choice or as a custom string. Transaction start
 * and end markers taken from that text are written into mapping rules. Setting Data or CodePage
 * decodes the whole buffer again and refreshes state. The transaction commands work through the
 * mappings submodel by selecting a rule row, filling its editor and applying it, so that submodel
 * must hold exactly one row of each transaction type.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using System.Linq;
using System.Text;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class DataProfileEditor : ChangeableViewModel
    {
        /// <summary>
        /// Order matters: line-ending detection tries these in turn and keeps the earlier one on a
        /// tie.
        /// </summary>
        public static readonly List<string> BuiltInLineEndings = new List<string> { "\r\n", "\n", "\r" };
        public readonly IList<RuleEditor> Editors = new List<RuleEditor>();
        public readonly IList<ILookupEntry> LineEndings;

        private byte[] _bytes = new byte[0];
        
        [TrackChanges]
        private int _codePage;

        [TrackChanges]
        private string _customLineEnding;

        [TrackChanges]
        private string _lineEndingType;
        
        public DataProfileEditor()
        {
            AssignSubmodel(this, x => x.MappingsViewModel, new MappingsViewModel(this));

            Validation = ValidationType.None;

            // The Custom entry's empty key matches the empty LineEndingType that marks a custom
            // ending, so a picker bound to LineEndingType shows Custom in that case.
            LineEndings = new List<ILookupEntry>
            {
                new LookupEntry<string>("\r\n", "CR+LF"),
                new LookupEntry<string>("\n", "LF"),
                new LookupEntry<string>("\r", "CR"),
                new LookupEntry<string>(string.Empty, "Custom")
            };

            SetTransactionStartCommand = new HardCommand(ExecuteSetTransactionStartCommand, CanExecuteSetTransactionStartCommand);
            RegisterCommand(SetTransactionStartCommand);

            SetTransactionEndCommand = new HardCommand(ExecuteSetTransactionEndCommand, CanExecuteSetTransactionEndCommand);
            RegisterCommand(SetTransactionEndCommand);

            DetectLineEndingCommand = new HardCommand(ExecuteDetectLineEndingCommand, CanExecuteDetectLineEndingCommand);
            RegisterCommand(DetectLineEndingCommand);
        }

        [NotifyPropertyChanged(false)]
        public int CodePage
        {
            get { return _codePage; }
            set
            {
                // Setting the same code page returns early, so the buffer is not decoded again.
                if (!PropertyChangedNotifier.SetField(ref _codePage, value))
                    return;

                // Decodes the existing bytes again so that Text follows the new code page.
                Text = ProcessText(_bytes);
                
                UpdateState();
            }
        }

        public string CustomLineEnding
        {
            get { return _customLineEnding; }
            set { SetProperty2(ref _customLineEnding, value, "CustomLineEnding"); }
        }

        [NotifyPropertyChanged(false)]
        public byte[] Data
        {
            get { return _bytes; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _bytes, value))
                    return;

                Text = ProcessText(_bytes);
                
                UpdateState();
            }
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public RuleEditor DataIdRuleEditor { get; private set; }

        public ICommand DetectLineEndingCommand { get; private set; }

        [TrackChanges]
        public string LineEnding
        {
            // An empty type means custom: type "" with custom "|" yields "|", while an LF type
            // yields LF whatever the custom value is.
            get { return _lineEndingType == string.Empty ? _customLineEnding : _lineEndingType; }
            set
            {
                // Keeps the pair consistent: a built-in value clears the custom text, and any
                // other value, such as "|", empties the type and becomes the custom ending.
                if (BuiltInLineEndings.Contains(value))
                {
                    LineEndingType = value;
                    CustomLineEnding = string.Empty;
                }
                else
                {
                    LineEndingType = string.Empty;
                    CustomLineEnding = value;
                }
            }
        }

        public string LineEndingType
        {
            get { return _lineEndingType; }
            set { SetProperty2(ref _lineEndingType, value, "LineEndingType"); }
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public MappingsViewModel MappingsViewModel { get; private set; }

        public ICommand SetTransactionEndCommand { get; private set; }

        public ICommand SetTransactionStartCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public string Text { get; private set; }

        public IEnumerable<MappingsTableItem> GetMappingsTableItems(PosConfigRuleFlags type)
        {
            return MappingsViewModel.TableViewModel.Items.Where(x => x.RuleEditor.Type == type);
        }

        public string ProcessText(byte[] bytes)
        {
            // Encoding.GetEncoding throws for a code page the platform does not support, and
            // GetString throws on a null array.
            return Encoding.GetEncoding(CodePage).GetString(bytes);
        }

        private bool CanExecuteDetectLineEndingCommand()
        {
            // Enabled only once Text has been produced by decoding.
            return Text != null && LineEndings.Any(lookupEntry => Text.Contains((string)lookupEntry.Key));
        }

        private bool CanExecuteSetTransactionEndCommand(object parameter)
        {
            var text = parameter as string;

            return !string.IsNullOrEmpty(text);
        }

        private bool CanExecuteSetTransactionStartCommand(object parameter)
        {
            var text = parameter as string;

            return !string.IsNullOrEmpty(text);
        }

        private void ExecuteDetectLineEndingCommand()
        {
            string selectedLineEnding = null;
            var lineEndingMatchCount = 0;
            int thisCount;

            foreach (var lineEnding in BuiltInLineEndings)
            {
                // Only a strictly greater count replaces the pick, so equal counts favour CR+LF
                // over LF and CR; counts of 3, 3 and 3 select CR+LF.
                thisCount = Text.Count(lineEnding);
                if (selectedLineEnding == null || thisCount > lineEndingMatchCount)
                {
                    selectedLineEnding = lineEnding;
                    lineEndingMatchCount = thisCount;
                }
            }
            // With no match at all, LineEndingType stays unchanged; the custom ending is never
            // touched here.
            if (lineEndingMatchCount > 0)
                LineEndingType = selectedLineEnding;
        }

        private void ExecuteSetTransactionEndCommand(object parameter)
        {
            SetText(PosConfigRuleFlags.TransactionEnd, parameter as string);
        }

        private void ExecuteSetTransactionStartCommand(object parameter)
        {
            SetText(PosConfigRuleFlags.TransactionStart, parameter as string);
        }

        private void SetText(PosConfigRuleFlags type, string text)
        {
            // Single throws unless exactly one row has this type.
            var viewModel = GetMappingsTableItems(type).Single();
            if (viewModel == null)
                return;

            // The row is made current first; then the editor receives the text as a plain,
            // non-regex expression, and its apply command commits it to that row.
            MappingsViewModel.TableViewModel.Current = viewModel;
            MappingsViewModel.EditorViewModel.ExpressionProperty.Value = text;
            MappingsViewModel.EditorViewModel.IsRegExpProperty.Value = false;
            MappingsViewModel.EditorViewModel.ApplyCommand.Execute(null);
        }
    }
}
