/*
 * Declares a generic predicate delegate: one object in, bool out.
 */
namespace Shared.Utils
{
    public delegate bool IdentifyFunc<T>(T obj);
}
