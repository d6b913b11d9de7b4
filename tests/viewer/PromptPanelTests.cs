using System.Linq;
using cytanor.viewer;
using Xunit;

namespace tests.viewer
{
    // The editors the prompt dialog builds (ViewerHelpers.CreatePrompt) for a report's parameters.
    public class PromptPanelTests
    {
        static T Find<T>(java.awt.Container parent) where T : java.awt.Component =>
            parent.getComponents().Select(c => c is T t ? t : c is java.awt.Container k ? Find<T>(k) : null).FirstOrDefault(c => c != null);

        // A parameter without default values (EngineRenderData passes the report prompt's null list on): a yes/no
        // parameter offers false and true, a text parameter shows the value it already has (these editors need no dialog).
        [Fact]
        public void ParametersWithoutDefaultValuesGetTheirEditors()
        {
            var flag = new PromptData("flag", null, null, "Flag?", null, null, 8, true, false, false, true, false, false, "", null, null);
            var choices = Find<javax.swing.JComboBox>((PromptPanel)ViewerHelpers.CreatePrompt(null, flag));
            Assert.Equal(new object[] { java.lang.Boolean.FALSE, java.lang.Boolean.TRUE },
                Enumerable.Range(0, choices.getItemCount()).Select(i => ((SinglePromptValue)choices.getItemAt(i)).getValue()));

            var name = new PromptData("name", null, null, "Name?", null, null, 11, true, false, false, true, false, false, "", null, null);
            name.setValues(new SinglePromptValue("Smith", "", 11));
            Assert.Equal("Smith", ((PromptPanel)ViewerHelpers.CreatePrompt(null, name)).getText());
        }

        // The check of entered parameter values: text a number parameter cannot take becomes that parameter's error.
        [Fact]
        public void AValueTheReportRefusesIsThatParametersError()
        {
            string report = System.IO.Path.GetTempFileName();
            var engine = cytanor.report.RenderDataCache.createEmptyEngine("java");
            engine.getFields().addPromptField("amount", "Amount", cytanor.report.Field.NUMBER);
            cytanor.report.RenderDataCache.saveEngine(new java.io.File(report), engine);
            var query = new cytanor.report.prompt.DefaultValuesQuery { reportProps = new java.util.HashMap(), promptValues = new java.util.HashMap() };
            query.reportProps.put("report", new java.io.File(report).toURI().toString());
            query.promptValues.put("amount", "abc");
            Assert.True(new cytanor.report.prompt.PromptManager().validate(query).containsKey("amount"));
        }
    }
}
