/*
 * Contract that pairs a server object with an enable flag and can be cloned.
 */
using System;
using CentralServer;

namespace Garvanex.Shell.Views.Common
{
    public interface IEnableableCsObject : ICloneable
    {
        bool Enabled { get; set; }

        ICSObject CsObject { get; }
    }
}
