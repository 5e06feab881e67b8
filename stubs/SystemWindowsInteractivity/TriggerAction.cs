// Stand-in for System.Windows.Interactivity (the Blend SDK assembly, not served here).
// It carries only what the client's CloseTabItemAction uses: a trigger action is a
// DependencyObject (its properties are dependency properties) whose Invoke the action overrides.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
    {
        protected abstract void Invoke(object parameter);
    }
}
