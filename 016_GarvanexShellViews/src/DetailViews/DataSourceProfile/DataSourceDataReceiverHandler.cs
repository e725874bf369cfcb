/*
 * Turns each callback carrying a data source id and raw bytes into a DataReceivedEventArgs and
 * raises DataReceived with it; when there are no subscribers, the data is dropped.
 */
using System;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    public class DataSourceDataReceiverHandler : IDataSourceDataReceiverHandler
    {
        public void OnReceivedData(int dataSourceId, byte[] byteArray)
        {
            var args = new DataReceivedEventArgs(dataSourceId, byteArray);
            OnDataReceived(args);
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        protected virtual void OnDataReceived(DataReceivedEventArgs e)
        {
            // Copying the delegate first means an unsubscribe on another thread, between the null
            // check and the call, cannot cause a null reference.
            var handler = DataReceived;
            if (handler != null)
                handler(this, e);
        }

        public class DataReceivedEventArgs : EventArgs
        {
            public DataReceivedEventArgs(int dataSourceId, byte[] byteArray)
            {
                DataSourceId = dataSourceId;
                Data = byteArray;
            }

            public byte[] Data { get; private set; }
            public int DataSourceId { get; private set; }
        } 
    }
}
