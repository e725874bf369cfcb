/*
 * Hands out new ids from the IdGenerator it was built with, and wraps a given id in a fresh
 * UnknownResource typed as Resource.
 */
using CentralServer;

namespace Garvanex.Data
{
    public class CsObjectFactory
    {
        private readonly IdGenerator _resourceIdGenerator;

        public CsObjectFactory(IdGenerator idGenerator)
        {
            _resourceIdGenerator = idGenerator;
        }

        public int GetNextId()
        {
            return _resourceIdGenerator.GetNextId();
        }

        public Resource GetUnknownResource(int id)
        {
            return new UnknownResource(id);
        }
    }
}
