/*
 * Marks an enum field with a command-line switch name. AllowMultiple lets one member answer to
 * several spellings, and ArgumentParser registers all of them.
 */
using System;

namespace Garvanex.Infrastructure.CommandLine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class CommandArgumentAttribute : Attribute
    {
        public CommandArgumentAttribute()
        {
        }

        public CommandArgumentAttribute(string argument)
        {
            Argument = argument;
        }

        public string Argument { get; set; }
    }
}
