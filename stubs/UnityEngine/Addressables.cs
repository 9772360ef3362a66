// Stand-in for Unity's Addressables: a load gives a completed handle on a blank placeholder named after its key,
// and a release destroys it.
namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public class AssetReferenceAtlasedSprite
    {
        public AssetReferenceAtlasedSprite(string guid) => RuntimeKey = guid;

        public object RuntimeKey { get; }
    }

    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object, new() =>
            new AsyncOperationHandle<T>(new T { name = key.ToString() });

        public static void Release<T>(AsyncOperationHandle<T> handle) where T : Object => Object.Destroy(handle.Result);
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        internal AsyncOperationHandle(T result) => Result = result;

        public T Result { get; }

        public T WaitForCompletion() => Result;
    }
}
