/*
 * Builds the archive statistics table. GetData reads device channels and servers from the current
 * session and requests archive statistics. It merges every stream of every channel on every server
 * storage into one aggregate per channel id, with nested per-server aggregates, then turns each
 * aggregate into a row sorted by Guid. After each refresh, OnData sets the badge text from the
 * rows' critical status. Two actions open modal dialogs: one for the current row and one for the
 * protected intervals of the whole selection; a CSV export action sits beside them.
 */
#region File

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.TableViews;

#endregion

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats {
    /// <summary>
    /// Модель отображения таблицы "Статистика архива"
    /// </summary>
    public class ArchiveStatsTableViewModel : TableViewModel<ArchiveStatsTableItem> {
        #region constructor 

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ArchiveStatsTableViewModel"/>.
        /// </summary>
        public ArchiveStatsTableViewModel() {
            // The view action is enabled only when exactly one row is selected and a current row
            // exists.
            Actions.Add(new UserAction(ExecuteShowDetailsCommand, CanExecuteShowDetailsCommand) {
                Text = Shell.Properties.Resources.AuditJournalTableViewModel_Action_View,
                ActionType = UserActionType.Other,
                Tag = "View"
            });

            // The protected intervals action accepts any non-empty selection, so several channels
            // can be shown in one dialog.
            Actions.Add(new UserAction(ExecuteShowProtectedIntervalsCommand, CanExecuteShowProtectedIntervalsCommand) {
                Text = Shell.Properties.Resources.ArchiveStatsTableViewModel_Action_ProtecedIntervals,
                ActionType = UserActionType.Other,
                Tag = "ProtectedIntervals"
            });

            Actions.Add(CreateExportToCsvAction());
            // Turns on the badge that OnData fills in after each refresh.
            SupportsNotification = true;
        }

        #endregion constructor

        #region private: command methods

        private bool CanExecuteShowProtectedIntervalsCommand() {
            return SelectedCount > 0;
        }
        private void ExecuteShowProtectedIntervalsCommand() {
            // The selected rows are copied into a list when the command runs, so the dialog keeps
            // the selection as it was when opened.
            ProtectedIntervalDetailViewModel viewModel = new ProtectedIntervalDetailViewModel {
                TableItems = GetSelectedItems().ToList()
            };
            ProtectedIntervalDetailDialogViewModel dialogModel;
            // Release sits in finally, so the inner model is released after the modal dialog
            // closes and also when creating or showing the dialog throws.
            try {
                dialogModel = new ProtectedIntervalDetailDialogViewModel(viewModel);
                DialogUtils.ShowDialogView(new ProtectedIntervalDetailView { ViewModel = dialogModel, }, null);
            } finally {
                viewModel.Release();
            }
        }
        private bool CanExecuteShowDetailsCommand() {
            return SelectedCount == 1 && Current != null;
        }
        private void ExecuteShowDetailsCommand() {
            // Only Current is passed, which the can-execute check requires to be non-null with a
            // single selection.
            ArchiveStatsEntryDetailViewModel viewModel = new ArchiveStatsEntryDetailViewModel {
                TableItem = Current
            };
            ArchiveStatsEntryDetailDialogViewModel dialogModel = new ArchiveStatsEntryDetailDialogViewModel(viewModel);
            DialogUtils.ShowDialogView(new ArchiveStatsEntryDetailView { ViewModel = dialogModel, }, null);
        }

        #endregion command methods

        /// <summary>
        /// Вызывается при обновлении таблицы.
        /// </summary>
        protected override void OnData() {
            //обновить количество оповещений:
            //по умолчанию бэйдж скрыт - в таком случае0 значение быть не должно!
            if (IsError) {
                // In the error state the badge shows an exclamation mark instead of a count, and
                // counting is skipped.
                Notification = "!";
                return;
            }
            int stCount = Items.Count(x => x.TableItemStatus == TableItemStatus.Critical);
            // Example: three Critical rows give "3"; no Critical rows give null instead of "0".
            Notification = stCount != 0 ? stCount.ToString() : null;
        }
        /// <summary>
        /// Возвращает список объектов, определяющих таблицу "Статистика архива"
        /// </summary>
        protected override IList<ArchiveStatsTableItem> GetData()
        {
            EntitySet blockData = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>()
            {
                CSObjectTypes.DeviceChannel,
                CSObjectTypes.Server
            });
            // A missing entity set makes GetData return null rather than an empty list.
            if (blockData == null)
            {
                return null;
            }

            //создаём карту
            EntityMap<DeviceChannel> map = blockData.GetEntityMap<DeviceChannel>();
            var lst = new List<ArchiveStatsTableItem>();

            //индекс доступных каналов
            var avChMap = map.Values.GroupBy(x => x.SourceGuid.ToString("D").ToUpperInvariant()).ToDictionary(x => x.Key, x => x.First());

            //получить данные о существующих в архиве каналах
            var asInfo = Globals.CurrentSession.DataManager.Do(x => x.GetArhiveStatistic(0));
            // When the statistics call returns null, the result is an empty list, not null.
            if (asInfo != null) {

                //группируем информацию по серверам и хранилищам по каждому из каналов
                var asRes = new Dictionary<string, AggregatedChannelData>();
                // asRes is keyed on channel.Id as received, so the same id reported by several
                // servers or storages merges into one aggregate.
                foreach (var server in asInfo) {
                    foreach (var storage in server.Storages) {
                        foreach (var channel in storage.Channels) {
                            AggregatedChannelData chData;
                            if (!asRes.TryGetValue(channel.Id, out chData)) {
                                DeviceChannel chMap;
                                // The lookup upper-cases the id to match the index keys; if the
                                // channel is not found, chMap stays null and the row is still
                                // created with the archive's title.
                                avChMap.TryGetValue(channel.Id.ToUpperInvariant(), out chMap);                                
                                chData = new AggregatedChannelData(channel.Id, chMap, channel.Title);
                                asRes.Add(channel.Id, chData);
                            }
                            foreach (var stream in channel.Streams) {
                                AggregatedChannelData srvData;
                                // Each channel also keeps one sub-aggregate per server.Id, so
                                // storages of the same server add into a single per-server entry.
                                if (!chData.ServerData.TryGetValue(server.Id, out srvData)) {
                                    srvData = new AggregatedChannelData(server.Id);
                                    chData.ServerData[server.Id] = srvData;
                                }
                                // Begin times keep the earliest valid value at both levels.
                                // Example: streams starting at 10:00 and 09:00 give 09:00; invalid
                                // or zero dates are ignored.
                                var tBeg = ConversionHelpers.FromAODate(stream.BeginTime);
                                if (!ConversionHelpers.IsInvalidOrZero(tBeg)) {
                                    if (!chData.BeginTime.HasValue || (tBeg < chData.BeginTime.Value)) {
                                        chData.BeginTime = tBeg;
                                    }
                                }
                                if (!ConversionHelpers.IsInvalidOrZero(tBeg)) {
                                    if (!srvData.BeginTime.HasValue || (tBeg < srvData.BeginTime.Value)) {
                                        srvData.BeginTime = tBeg;
                                    }
                                }
                                // End times keep the latest valid value, so the channel span runs
                                // from its earliest begin to its latest end across all servers.
                                var tEnd = ConversionHelpers.FromAODate(stream.EndTime);
                                if (!ConversionHelpers.IsInvalidOrZero(tEnd)) {
                                    if (!chData.EndTime.HasValue || (tEnd > chData.EndTime.Value)) {
                                        chData.EndTime = tEnd;
                                    }
                                }
                                if (!ConversionHelpers.IsInvalidOrZero(tEnd)) {
                                    if (!srvData.EndTime.HasValue || (tEnd > srvData.EndTime.Value)) {
                                        srvData.EndTime = tEnd;
                                    }
                                }
                                // Only positive counters are added. Example: 100 samples on one
                                // server and 50 on another give the channel 150 and each server
                                // its own figure.
                                if (stream.SampleCount > 0) {
                                    chData.SampleCount += stream.SampleCount;
                                    srvData.SampleCount += stream.SampleCount;
                                }
                                if (stream.DataSize > 0) {
                                    chData.DataSize += stream.DataSize;
                                    srvData.DataSize += stream.DataSize;
                                }
                                if (stream.ProtectedDataSize > 0) {
                                    chData.ProtectedDataSize += stream.ProtectedDataSize;
                                    srvData.ProtectedDataSize += stream.ProtectedDataSize;
                                }
                                if (stream.ProtectedInterval > 0) {
                                    chData.ProtectedInterval += stream.ProtectedInterval;
                                    srvData.ProtectedInterval += stream.ProtectedInterval;
                                }
                            }
                        }
                    }
                }
        	
                // Each row receives its aggregate together with the full statistics list.
                lst.AddRange(asRes.Select(x => new ArchiveStatsTableItem(x.Value, asInfo)));
            }

            // Rows are sorted by Guid, so their order does not depend on the order of dictionary
            // entries.
            return lst.OrderBy(x => x.Guid).ToList();
        }
    }
}
