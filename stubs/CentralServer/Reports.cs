// Stand-in for the central server's client API: OPC item browsing data, counter reports and the
// receiver of data-source (point-of-sale) text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace CentralServer
{
    public enum OpcItemValueQuality
    {
        Bad = 0,
        Uncertain = 1,
        Good = 2
    }

    /// <summary>A node of an OPC server's item tree.</summary>
    [Serializable]
    public class OpcItemNode
    {
        public string Name { get; set; }
        public string ItemId { get; set; }
        public OpcItemNodeFlags Flags { get; set; }
    }

    /// <summary>The properties of an OPC item; <see cref="DataType"/> is a variant type number.</summary>
    [Serializable]
    public class OpcItemProperties
    {
        public int DataType { get; set; }
        public object Value { get; set; }
        public string Units { get; set; }
        public OpcItemValueQuality Quality { get; set; }
        public string Description { get; set; }
        public OpcItemAccessRightsFlags AccessRights { get; set; }

        public static ConditionData.ConditionValueTypes OpcTypeToVmsType(int dataType)
        {
            switch (dataType)
            {
                case 11:
                    return ConditionData.ConditionValueTypes.Boolean;
                case 2: case 3: case 16: case 17: case 18: case 19: case 20: case 21: case 22: case 23:
                    return ConditionData.ConditionValueTypes.Integer;
                case 4: case 5: case 6:
                    return ConditionData.ConditionValueTypes.Double;
                case 8:
                    return ConditionData.ConditionValueTypes.String;
                default:
                    return ConditionData.ConditionValueTypes.None;
            }
        }

        public static string OpcTypeToString(int dataType)
        {
            switch (dataType)
            {
                case 2: return "Int16";
                case 3: return "Int32";
                case 4: return "Float";
                case 5: return "Double";
                case 6: return "Currency";
                case 7: return "Date";
                case 8: return "String";
                case 11: return "Boolean";
                case 16: return "Int8";
                case 17: return "UInt8";
                case 18: return "UInt16";
                case 19: return "UInt32";
                case 20: return "Int64";
                case 21: return "UInt64";
                case 22: return "Int";
                case 23: return "UInt";
                default: return "Type " + dataType.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>A report made: its result code and the document.</summary>
    [Serializable]
    public class ReportResult
    {
        public enum Statuses
        {
            Completed = 0,
            Failed = 1,
            Canceled = 2
        }

        public Statuses Status { get; set; }
        public int ResultCode { get; set; }
        public byte[] PdfFileData { get; set; }
    }

    public interface IManagedReportHandler
    {
        void OnReportProgress(double progress);
        void OnReportCompleted(ReportResult result);
    }

    /// <summary>Makes one report on a worker thread and hands it to the handler.</summary>
    public class ReportSession : IDisposable
    {
        private readonly ReportConfig _config;
        private readonly IList<CounterInfo> _counters;
        private readonly IManagedReportHandler _handler;
        private volatile bool _canceled;

        internal ReportSession(ReportConfig config, IList<CounterInfo> counters, IManagedReportHandler handler)
        {
            _config = config;
            _counters = counters;
            _handler = handler;
        }

        public void StartReport()
        {
            var thread = new Thread(Run) { IsBackground = true, Name = "Report" };
            thread.Start();
        }

        public void CancelReport()
        {
            _canceled = true;
        }

        public void Dispose()
        {
            _canceled = true;
        }

        private void Run()
        {
            var result = new ReportResult();
            if (_config == null)
            {
                result.ResultCode = ErrorCodes.ObjectNotFound;
                result.Status = ReportResult.Statuses.Failed;
            }
            else
            {
                var settings = _config.DecodeAsCounterReportConfig();
                var lines = new List<string>
                {
                    _config.Title ?? "Report",
                    string.Format(CultureInfo.InvariantCulture, "Made {0:yyyy-MM-dd HH:mm}", DateTime.Now),
                    string.Format(CultureInfo.InvariantCulture, "Chart: {0}, values: {1}, grouping: {2}", settings.ChartType, settings.ValueType, settings.GroupingInterval),
                    string.Empty
                };
                var chosen = settings.Counters.Count == 0
                    ? _counters
                    : _counters.Where(x => settings.Counters.Any(y => y.DeviceCounterId == x.DeviceCounterId && y.ChannelId == x.ChannelId)).ToList();
                // Every counter is written with 0 because this stub reads no recorded values,
                // while a report made by the server shows the values recorded for its counters.
                foreach (var counter in chosen)
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}: 0 (no values recorded)", counter.Name));
                if (chosen.Count == 0)
                    lines.Add("No counters.");
                if (_handler != null)
                    _handler.OnReportProgress(50);
                result.PdfFileData = PdfText.Make(lines);
            }
            if (!_canceled && _handler != null)
                _handler.OnReportCompleted(result);
        }
    }

    /// <summary>Writes lines of text as a one-page PDF document.</summary>
    internal static class PdfText
    {
        public static byte[] Make(IList<string> lines)
        {
            var content = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (var line in lines)
                content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            content.Append("ET\n");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                string.Format(CultureInfo.InvariantCulture, "<< /Length {0} >>\nstream\n{1}endstream", Encoding.ASCII.GetByteCount(content.ToString()), content),
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var output = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(output.ToString()));
                output.AppendFormat(CultureInfo.InvariantCulture, "{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            var xref = Encoding.ASCII.GetByteCount(output.ToString());
            output.AppendFormat(CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
            foreach (var offset in offsets)
                output.AppendFormat(CultureInfo.InvariantCulture, "{0:D10} 00000 n \n", offset);
            output.AppendFormat(CultureInfo.InvariantCulture, "trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
            return Encoding.ASCII.GetBytes(output.ToString());
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (var c in text ?? string.Empty)
            {
                if (c == '(' || c == ')' || c == '\\')
                    result.Append('\\').Append(c);
                else
                    result.Append(c < 32 || c > 126 ? '?' : c);
            }
            return result.ToString();
        }
    }

    /// <summary>Told the bytes a data source sent.</summary>
    public interface IDataSourceDataReceiverHandler
    {
        void OnReceivedData(int dataSourceId, byte[] byteArray);
    }

    /// <summary>
    /// Passes on what chosen data sources send. A data source sends through the server it is
    /// configured on; one on another machine is not reached.
    /// </summary>
    public class DataSourceDataReceiver : IDisposable
    {
        private readonly IDataSourceDataReceiverHandler _handler;
        /// <summary>
        /// This stub only keeps the set of chosen data source ids and never calls the handler,
        /// unlike the server's receiver, which hands the bytes each chosen data source sends to
        /// OnReceivedData.
        /// </summary>
        private readonly HashSet<int> _dataSources = new HashSet<int>();

        internal DataSourceDataReceiver(IDataSourceDataReceiverHandler handler)
        {
            _handler = handler;
        }

        public IDataSourceDataReceiverHandler Handler
        {
            get { return _handler; }
        }

        public void AddDataSource(int dataSourceId)
        {
            lock (_dataSources)
                _dataSources.Add(dataSourceId);
        }

        public void RemoveDataSource(int dataSourceId)
        {
            lock (_dataSources)
                _dataSources.Remove(dataSourceId);
        }

        public void Dispose()
        {
            lock (_dataSources)
                _dataSources.Clear();
        }
    }

    public partial class AdminSession
    {
        /// <summary>Prepares a report of a stored report object (by id) or of the given settings.</summary>
        public ReportSession CreateReport(ReportConfig config, int reportId, IManagedReportHandler handler)
        {
            _session.CheckFull();
            if (config == null && reportId != 0)
                config = Server.Find<ReportConfig>(CSObjectTypes.ReportConfig, reportId);
            return new ReportSession(config, GetCounters().Counters, handler);
        }

        public DataSourceDataReceiver CreateDataSourceDataReceiver(IDataSourceDataReceiverHandler handler)
        {
            _session.CheckFull();
            return new DataSourceDataReceiver(handler);
        }
    }
}
