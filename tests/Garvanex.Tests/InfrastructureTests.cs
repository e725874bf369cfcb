/*
 * Unit tests of the infrastructure layer, each building its subject directly and asserting on what
 * it returns or changes. They cover switch parsing driven by enum attributes, rule validation,
 * bindings between a control and an observable property in both directions and one way only, a
 * password view model's validation, nav-bar selection when an item changes, and message delivery
 * by type. The binding and nav-bar tests host their controls on a shown Form, disposed at the end;
 * the others need no window.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Generic;
using Garvanex.Infrastructure.CommandLine;
using Garvanex.Infrastructure.Messages;
using Garvanex.Infrastructure.Validation;
using Xunit;

namespace Garvanex.Tests
{
    public class InfrastructureTests
    {
        private enum Switch
        {
            /// <summary>
            /// Each attribute gives the text the parser maps back to the enum member; User carries
            /// two, so both "-user" and "/u" name it.
            /// </summary>
            [CommandArgument("-server")]
            Server,
            [CommandArgument("-user")]
            [CommandArgument("/u")]
            User
        }

        [Fact]
        public void ArgumentParserFindsKnownSwitchesAndRefusesUnknownOnes()
        {
            var parser = new ArgumentParser<Switch>();
            // The upper-case "-SERVER" must still match "-server", so the test expects switch
            // matching that ignores case.
            var args = new[] { "-SERVER", "localhost", "/u" };
            var index = 0;

            Assert.Equal(Switch.Server, parser.GetArgument(args[index]));
            string value;
            // The index is passed by ref, so the parser can move it along the array; the value
            // read after the switch is expected to be "localhost".
            Assert.True(parser.GetNextArgument(args, ref index, out value));
            Assert.Equal("localhost", value);
            Assert.Equal(Switch.User, parser.GetArgument(args[2]));
            // With && the second read runs only if the first succeeds; with three entries in the
            // array, the assertion expects the two reads not to both succeed.
            Assert.False(parser.GetNextArgument(args, ref index, out value) && parser.GetNextArgument(args, ref index, out value));
            Assert.Equal("-server", ArgumentParser<Switch>.GetName(Switch.Server));
            // Assert.Throws checks the exact type, so an unknown switch must raise
            // System.Exception itself, not a subclass of it.
            Assert.Throws<Exception>(() => parser.GetArgument("-port"));
        }

        private class Person
        {
            public string Name { get; set; }
        }

        [Fact]
        public void ValidatorReportsTheMessageOfAFailedRule()
        {
            var validator = new Validator();
            // The rule is tied to the Name property, which lets a Validate call scoped to one
            // property select it or skip it.
            validator.AddRule(new ValidationRule
            {
                PropertyName = "Name",
                ValidationFunction = x => !string.IsNullOrEmpty(((Person)x).Name),
                MessageFunction = x => "The name is required"
            });

            Assert.True(validator.Validate(new Person { Name = "admin" }).IsValid);

            var result = validator.Validate(new Person(), "Name");
            Assert.False(result.IsValid);
            // Assert.Single fails unless exactly one error is reported, and returns that error for
            // the message check.
            Assert.Equal("The name is required", Assert.Single(result.ValidationErrors).Message);
            // Validating only "Other" leaves the Name rule unrun, so an empty Name still passes.
            Assert.True(validator.Validate(new Person(), "Other").IsValid);
        }

        [Fact]
        public void ControlBindingsKeepControlAndPropertyInStep()
        {
            using (var form = new Form())
            {
                var textBox = new TextBox();
                form.Controls.Add(textBox);
                // Showing the form creates the text box's window handle before any binding is
                // attached.
                form.Show();
                var name = new ObservableProperty<string>("first");
                var bindings = new ControlBindings(form);

                // The property's current value is expected in the control at once, before any
                // change is made.
                bindings.AddBinding(textBox, x => x.Text, name);
                Assert.Equal("first", textBox.Text);

                name.Value = "second";
                Assert.Equal("second", textBox.Text);

                textBox.Text = "third";
                Assert.Equal("third", name.Value);
            }
        }

        [Fact]
        public void FormatOnlyBindingDoesNotWriteTheFormattedControlValueBack()
        {
            using (var form = new Form())
            {
                var textBox = new TextBox();
                form.Controls.Add(textBox);
                form.Show();
                var name = new ObservableProperty<string>("first");
                // The last two lambdas pick the value and format it for display; the test expects
                // this binding to run one way only, so an edit in the box leaves the property
                // untouched.
                new ControlBindings(form).AddBinding(textBox, x => x.Text, name, x => x.Value, x => x.ToUpper());
                Assert.Equal("FIRST", textBox.Text);

                textBox.Text = "second";
                Assert.Equal("first", name.Value);
            }
        }

        [Fact]
        public void ValidatedHandlersSeeTheOutcomeOfTheCurrentValidation()
        {
            // Both passwords match, so a false result can only come from ValidationFunc returning
            // a message.
            var model = new Garvanex.Views.Passwords.SetPasswordDialogViewModel { ValidationFunc = () => "too short" };
            model.Pass1.Value = "a";
            model.Pass2.Value = "a";
            Assert.False(model.Validate());
        }

        [Fact]
        public void NavBarKeepsItsSelectionWhenAnItemChanges()
        {
            using (var form = new Form())
            {
                var navBar = new GarvanexNavBarControl();
                var manager = new GarvanexNavBarManager(navBar);
                form.Controls.Add(navBar);
                form.Show();
                var group = new NavBarGroupViewModel { Text = "Pages" };
                var item = new NavBarItemViewModel { Text = "General", Group = group };
                manager.NavigationGroups.Add(group);
                manager.NavigationItems.Add(item);
                manager.SelectedItem = item;
                // Added after the selection is set, so that first selection goes through; from
                // here on any change of selection is refused.
                manager.SelectedItemChanging += (s, e) => e.Cancel = true;

                item.Text = "Settings";
                // Renaming the item must leave the same object selected.
                Assert.Same(item, manager.SelectedItem);
            }
        }

        private class Receiver
        {
            /// <summary>
            /// Running total of the lengths of the strings delivered.
            /// </summary>
            public int Received;

            public void OnMessage(string message)
            {
                Received += message.Length;
            }
        }

        [Fact]
        public void MessengerDeliversUntilTheReceiverUnregisters()
        {
            var messenger = new Messenger();
            var receiver = new Receiver();

            messenger.Register<string>(receiver, receiver.OnMessage);
            messenger.Send("hello");
            // No handler is registered for int, so this send reaches nobody and the total stays at
            // 5, the length of "hello".
            messenger.Send(42);
            Assert.Equal(5, receiver.Received);

            messenger.Unregister<string>(receiver, receiver.OnMessage);
            // After unregistering, "again" is not delivered, so the total does not move.
            messenger.Send("again");
            Assert.Equal(5, receiver.Received);
        }
    }
}
