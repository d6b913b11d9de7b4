using System;
using Xunit;

namespace tests.server
{
    public class ConfigurationStoreTests
    {
        // Storing a configuration under the scope and name of the current one keeps that name current, now with the
        // stored values, instead of switching to the default configuration.
        [Fact]
        public void StoringUnderTheCurrentNameKeepsItCurrentWithTheStoredValues()
        {
            ServerSetup.Start();
            var configs = cytanor.config.ConfigurationManager.getInstance();
            var previous = configs.getCurrent();
            string name = "temp store " + DateTime.Now.Ticks;
            var current = configs.create(4, name);
            current.putAll(previous.getProperties());
            configs.setCurrent(current);
            try
            {
                var edited = configs.create(4, name + " edited");
                edited.putAll(previous.getProperties());
                edited.put("test.stored", "yes");
                configs.put(4, name, edited);
                Assert.Equal(name, configs.getCurrent().getName());
                Assert.Equal("yes", configs.getCurrent().get("test.stored"));
            }
            finally
            {
                configs.setCurrent(previous);
            }
        }
    }
}
