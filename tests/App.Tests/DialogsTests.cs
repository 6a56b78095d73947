using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using Xunit;

public class DialogsTests
{
    [Fact]
    public void InputDialogAcceptsOnlyValidTextAndRecordsTheButtonBeforeClosing()
    {
        int closed = 0;
        var dialog = new InputDialogViewModel("label", text => int.Parse(text), text => text.Length > 3 ? "too long" : null)
        {
            CloseAction = () => closed++
        };

        dialog.Text = "12345";
        Assert.False(dialog.OkCommand.CanExecute(null));
        dialog.Text = "x";
        Assert.True(dialog.HasError);
        dialog.Text = "42";
        Assert.True(dialog.OkCommand.CanExecute(null));

        dialog.OkCommand.Execute(null);
        Assert.Equal(DialogChoice.Ok, dialog.Result);
        Assert.Equal(42, dialog.Value);
        dialog.CancelCommand.Execute(null);
        Assert.Equal(DialogChoice.Cancel, dialog.Result);
        Assert.Equal(2, closed);
    }

    [Fact]
    public void ButtonsForAChoiceStandInOkYesNoCancelOrder()
    {
        Assert.Equal(new[] { DialogChoice.Yes, DialogChoice.No, DialogChoice.Cancel }, DialogChoiceButtons.InOrder(DialogChoice.Cancel | DialogChoice.No | DialogChoice.Yes));
        Assert.Equal(new[] { DialogChoice.Ok }, DialogChoiceButtons.InOrder(DialogChoice.Ok));
    }

    [Fact]
    public async Task DownloadCopiesTheBodyAndReportsRisingPercentagesEndingAt100()
    {
        var body = new byte[200_000];
        new Random(1).NextBytes(body);
        using var client = new HttpClient(new FixedResponse(body));
        var reports = new ConcurrentQueue<float>();
        var destination = new MemoryStream();

        await client.DownloadFileAsync("http://localhost/file", destination, new DirectProgress(reports), CancellationToken.None);

        Assert.Equal(body, destination.ToArray());
        for (int i = 0; i < 100 && reports.Count < 4; i++)
            await Task.Delay(20);
        Assert.Contains(100f, reports);
        Assert.Contains(reports, p => p > 0 && p < 100);
        Assert.All(reports, p => Assert.InRange(p, 0f, 100f));
    }

    [Fact]
    public async Task DownloadOfAnErrorStatusThrowsAndWritesNothing()
    {
        using var client = new HttpClient(new FixedResponse(new byte[] { 1, 2, 3 }, HttpStatusCode.NotFound));
        var destination = new MemoryStream();

        await Assert.ThrowsAsync<HttpRequestException>(() => client.DownloadFileAsync("http://localhost/file", destination, null, CancellationToken.None));
        Assert.Equal(0, destination.Length);
    }

    private sealed class DirectProgress(ConcurrentQueue<float> reports) : IProgress<float>
    {
        public void Report(float value) => reports.Enqueue(value);
    }

    private sealed class FixedResponse(byte[] body, HttpStatusCode status = HttpStatusCode.OK) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            => Task.FromResult(new HttpResponseMessage(status) { Content = new ByteArrayContent(body) });
    }
}
