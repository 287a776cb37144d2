// Stand-in for Unity IAP (UnityEngine.Purchasing.Extension): the marker of store extensions.
namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreExtension
    {
    }
}
