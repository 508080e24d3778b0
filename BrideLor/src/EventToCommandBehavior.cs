/*
 * Links a view event, found by name through reflection, to an ICommand. OnAttachedTo copies the
 * view's BindingContext, follows its changes and hooks the event; a later change to EventName
 * re-hooks only while attached. The handler is a delegate to OnEvent built for the event's exact
 * handler type. OnEvent picks the command parameter and runs the command when CanExecute allows.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Runs Command when the attached element raises the event named EventName. The command gets
    /// CommandParameter when it is set, otherwise the event args passed through Converter, or the
    /// event args themselves. The behavior takes the element's BindingContext, so its bindings
    /// resolve against the element's view model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        /// <summary>
        /// Before attach the change callback does nothing, and OnAttachedTo reads the name then;
        /// after attach it moves the handler to the new event.
        /// </summary>
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null,
                propertyChanged: (bindable, oldValue, newValue) => ((EventToCommandBehavior)bindable).EventNameChanged((string)oldValue, (string)newValue));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty ConverterProperty =
            BindableProperty.Create(nameof(Converter), typeof(IValueConverter), typeof(EventToCommandBehavior), null);

        /// <summary>
        /// These three fields record the current subscription, so RemoveHandler can undo exactly
        /// that one.
        /// </summary>
        private View _associatedObject;
        private Delegate _handler;
        private EventInfo _eventInfo;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IValueConverter Converter
        {
            get => (IValueConverter)GetValue(ConverterProperty);
            set => SetValue(ConverterProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            // The behavior does not get the view's BindingContext by itself, so it is copied here
            // and on every change; otherwise Command and CommandParameter bindings would not
            // resolve.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            AddHandler(EventName);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Unhooked first, so the view stops holding a delegate to this behavior.
            RemoveHandler();
            bindable.BindingContextChanged -= OnBindingContextChanged;
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            // Null-conditional because detaching sets _associatedObject to null.
            BindingContext = _associatedObject?.BindingContext;
        }

        private void EventNameChanged(string oldValue, string newValue)
        {
            if (_associatedObject == null)
            {
                return;
            }
            // The old handler is removed before the new name is looked up, so an unknown new name
            // throws with no handler left hooked.
            RemoveHandler();
            AddHandler(newValue);
        }

        private void AddHandler(string eventName)
        {
            // A null or blank name hooks nothing; this is the state until EventName is set.
            if (_associatedObject == null || string.IsNullOrWhiteSpace(eventName))
            {
                return;
            }

            // GetRuntimeEvent also finds inherited public events; an unknown name throws
            // ArgumentException, from OnAttachedTo or from setting EventName.
            _eventInfo = _associatedObject.GetType().GetRuntimeEvent(eventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: no event '{eventName}' on {_associatedObject.GetType().Name}");
            // OnEvent is private, so GetDeclaredMethod is needed; its (object, object) signature
            // lets CreateDelegate bind it to any handler type whose parameters are reference
            // types.
            var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            _handler = method.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(_associatedObject, _handler);
        }

        private void RemoveHandler()
        {
            if (_eventInfo != null && _handler != null && _associatedObject != null)
            {
                _eventInfo.RemoveEventHandler(_associatedObject, _handler);
            }
            // Cleared even when nothing was hooked, so the next AddHandler starts from empty.
            _eventInfo = null;
            _handler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            if (Command == null)
            {
                return;
            }

            object parameter;
            // A non-null CommandParameter wins: the event args and Converter are both ignored.
            if (CommandParameter != null)
            {
                parameter = CommandParameter;
            }
            else if (Converter != null)
            {
                // The converter gets the raw event args, target type object, no parameter and the
                // current UI culture.
                parameter = Converter.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture);
            }
            else
            {
                parameter = eventArgs;
            }

            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
