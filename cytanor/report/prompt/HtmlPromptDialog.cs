namespace cytanor.report.prompt
{
    /// <summary>
    /// The optional plugin extension that answers a report's prompt request in the browser: it
    /// writes the HTML page that asks for the prompt values of the request's report.
    /// </summary>
    public interface HtmlPromptDialog
    {
        string getPromptRequest(global::cytanor.report.PromptRequestWarning warning, java.util.Properties props);
    }
}
