namespace Rentetor.Tools.ValueTarget
{
    // A string target showing the unique id of what it is given.
    public abstract class UUniqueIdTargetString<T> : ValueTarget<string> where T : class, IUniqueId
    {
        public void SetValue(T value) => SetValue(value?.UniqueId);
    }
}
