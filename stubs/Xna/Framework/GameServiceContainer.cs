// Stand-in for the in-house XNA port: GameServiceContainer, the Game's service provider that its ContentManager asks
// for the graphics device.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider) { services[type] = provider; }

        public object GetService(Type type)
        {
            object service;
            return services.TryGetValue(type, out service) ? service : null;
        }
    }
}
