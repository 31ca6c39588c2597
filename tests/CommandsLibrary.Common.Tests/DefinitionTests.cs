/*
 * Tests how ControlVariableDefinition values sort, copy and reject bad arguments in CompareTo, and
 * how RegisterDefinition nests component registers and hands them out. The alias directives
 * shorten the two nested enums so each constructor call fits on one line.
 */
using System;
using System.Collections.Generic;
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;
using Kind = Intel.DAL.Services.CommandsLibrary.Common.ControlVariableDefinition.ValueKind;
using Access = Intel.DAL.Services.CommandsLibrary.Common.ControlVariableDefinition.ThreadOverride;

namespace CommandsLibrary.Common.Tests
{
    public class DefinitionTests
    {
        [Fact]
        public void ControlVariableDefinitionsSortByName()
        {
            // The three entries use the short constructor with a null description, a longer one
            // with an extra argument, and the copy constructor, so sorting also checks that a copy
            // keeps its name, value kinds and support flag.
            var definitions = new List<ControlVariableDefinition>
            {
                new ControlVariableDefinition("timeout", Kind.Integer, Kind.None, false, Access.None, null),
                new ControlVariableDefinition("breakall", Kind.Bool, Kind.None, false, Access.Thread, false, "break all threads"),
                new ControlVariableDefinition(new ControlVariableDefinition("logging", Kind.String, Kind.Bool, Kind.None, true, Access.Any, "log level")),
            };

            definitions.Sort();

            // Sort relies on CompareTo, which orders these entries by name, and ToString returns
            // the bare name.
            Assert.Equal(new[] { "breakall", "logging", "timeout" }, definitions.ConvertAll(d => d.ToString()));
            Assert.Equal((Kind.String, Kind.Bool, true), (definitions[1].InValueType, definitions[1].OutValueType, definitions[1].Supported));
            // The timeout entry was built with a null description, which reads back as an empty
            // string.
            Assert.Equal("", definitions[2].Description);
        }

        [Fact]
        public void ControlVariableCompareToRejectsNullAndOtherTypes()
        {
            var definition = new ControlVariableDefinition("timeout", Kind.Integer, Kind.None, false, Access.None, "");

            // CompareTo reports a null argument as ArgumentNullException and any object of another
            // type as ArgumentException, even a string equal to the name.
            Assert.Throws<ArgumentNullException>(() => definition.CompareTo(null));
            Assert.Throws<ArgumentException>(() => definition.CompareTo("timeout"));
        }

        [Fact]
        public void RegisterDefinitionNestsComponents()
        {
            var eflags = new RegisterDefinition("eflags", 32, 0, new[]
            {
                new RegisterDefinition("cf", 1, 0),
                new RegisterDefinition("iopl", 2, 12, new[] { new RegisterDefinition("iopl0", 1, 12), new RegisterDefinition("iopl1", 1, 13) }),
            });

            RegisterDefinition[] components = eflags.Components;
            // The test writes into the returned array and then expects the definition's own first
            // component to be unaffected.
            components[0] = null;

            Assert.Equal("cf", eflags.Components[0].Name);
            RegisterDefinition iopl = eflags.Components[1];
            // Nested components keep their own bit size and start bit: iopl spans 2 bits from bit
            // 12, and its second sub-component starts at bit 13.
            Assert.Equal((2U, 12U), (iopl.BitSize, iopl.StartBit));
            Assert.Equal(13U, iopl.Components[1].StartBit);
            // A null component list reads back as an empty array, not null.
            Assert.Empty(new RegisterDefinition("cr0", 32, 0, null).Components);
        }
    }
}
