using System;
using CentralServer.ArchiveStatistic;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    /// <summary>
    /// Статистика архива сервера
    /// </summary>
    public class ArchiveStatsEntryGridItem : TableItem
    {
        /// <summary>
        /// Sizes, counts and intervals that are zero or negative stay null, so the grid shows an
        /// empty cell instead of zero.
        /// </summary>
        public ArchiveStatsEntryGridItem(Server server, Storage storage, Channel channel, Stream stream)
        {
            ImageType = ImageType.MonitoringArchive;

            ServerId = server.Id;
            StatusTime = ConversionHelpers.FromServerToUiTime(server.UpdateTime);
            
            ChannelId = channel.Id;
            ChannelTitle = channel.Title;

            StoragePath = storage.Path;
            StorageErrorCode = storage.ErrorCode;

            // Both times are converted from server time to UI time before the duration is taken,
            // so the difference uses one clock.
            BeginTime = ConversionHelpers.FromServerToUiTime(ConversionHelpers.DoubleToDate(stream.BeginTime));
            EndTime = ConversionHelpers.FromServerToUiTime(ConversionHelpers.DoubleToDate(stream.EndTime));
            if (stream.SampleCount > 0)
            {
                SampleCount = stream.SampleCount;
            }
            if (stream.DataSize > 0)
            {
                //Зачем было приводить значение в мегабайтах в Bytes....
                DataSize = (long)(stream.DataSize * 1024);
            }
            if (BeginTime != null)
            {
                if (EndTime != null)
                {
                    Duration = EndTime - BeginTime;
                }
            }
            if (Duration != null)
            {
                // A zero duration is cleared here so the per-day division below can never divide
                // by zero.
                if (Duration.Value.Equals(TimeSpan.Zero))
                {
                    Duration = null;
                }
            }
            if (DataSize != null)
            {
                if ((Duration!= null) && (!Duration.Value.Equals(TimeSpan.Zero)))
                {
                    // Size divided by the duration in days: 2560 over 12 hours (0.5 day) gives
                    // 5120. Durations under a day raise the figure above the total.
                    DataSizePerDay = (long?)(DataSize / (Duration.Value.Ticks / (double)TimeSpan.TicksPerDay));
                }
            }
            if (stream.ProtectedDataSize > 0)
            {
                //Зачем было приводить значение в мегабайтах в Bytes....
                ProtectedDataSize = (long)(stream.ProtectedDataSize * 1024);
            }
            if (stream.ProtectedInterval > 0)
            {
                // The interval arrives in days, possibly fractional: 1.5 becomes one day and
                // twelve hours.
                ProtectedInterval = new TimeSpan((long)(stream.ProtectedInterval * TimeSpan.TicksPerDay));
            }

            RecordingStreamType = stream.Type;
        }

        //
        // Сортировка по умолчанию:
        //
        // Id  сервера + Id канала + Путь к каталогу + Тип потока
        //
        public override int CompareTo(object obj)
        {
            var item = obj as ArchiveStatsEntryGridItem;
            if (item == null)
            {
                return -1;
            }
           
            var serverIdToCompare = ServerId.CompareTo(item.ServerId);
            if (serverIdToCompare != 0) return serverIdToCompare;

            // Ordinal comparison keeps the default order independent of the current culture.
            var channelIdTocompare = string.Compare(ChannelId, item.ChannelId, StringComparison.Ordinal);
            if (channelIdTocompare != 0) return channelIdTocompare;

            var storagePathToCompare = string.Compare(StoragePath, item.StoragePath, StringComparison.Ordinal);
            if (storagePathToCompare != 0) return storagePathToCompare;

            // Rows equal on server, channel and folder fall back to the stream type enum's order.
            return RecordingStreamType.CompareTo(item.RecordingStreamType);
        }

        /// <summary>
        /// Идентификатор сервера
        /// </summary>
        public int ServerId { get; private set; }

        /// <summary>
        /// Дата последнего обновления статуса сервера
        /// </summary>
        public DateTime? StatusTime { get; private set; }

        /// <summary>
        /// Идентификатор канала
        /// </summary>
        public string ChannelId { get; private set; }

        /// <summary>
        /// Название канала
        /// </summary>
        public string ChannelTitle { get; private set; }

        /// <summary>
        /// Путь к каталогу хранения архива
        /// </summary>
        public string StoragePath { get; private set; }

        /// <summary>
        /// Код ошибки 
        /// </summary>
        public int StorageErrorCode { get; private set; }

        /// <summary>
        /// Тип потока
        /// </summary>
        public CentralServer.RecordingStreamTypes RecordingStreamType { get; private set; }

        /// <summary>
        /// Начальная дата
        /// </summary>
        public DateTime? BeginTime { get; private set; }

        /// <summary>
        /// Конечная дата
        /// </summary>
        public DateTime? EndTime { get; private set; }

        /// <summary>
        /// Продолжительность
        /// </summary>
        public TimeSpan? Duration { get;  private set; }

        /// <summary>
        /// Невостребованный интервал, дней
        /// </summary>
        public TimeSpan? ProtectedInterval { get; private set; }

        /// <summary>
        /// Кол-во записей (для потока SMV)
        /// </summary>
        public int? SampleCount { get; private set; }

        // Общий размер архива, Кб
        public long? DataSize { get; private set; }

        // Размер архива в сутки, Кб
        public long? DataSizePerDay { get; private set; }

        // Размер невостребованных данных, Кб
        public long? ProtectedDataSize { get;  private set; }

        /// <summary>
        /// Тип изображения в колонке 'Изображение' таблицы
        /// </summary>
        public ImageType ImageType { get; private set; }
    }
}
