using System;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A format provider that formats values itself.
    /// </summary>
    public interface IFormatter : IFormatProvider, ICustomFormatter
    {
    }
}
