using System.Net.Http;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Components;

/// The part editor's shape upload, as Chromium sent a real file through it.
public class ComponentShapeUploadTests
{
   /// The upload takes .stl files and turns the editor to its STL view, which reads
   /// Parts/{id}/STL; the server kept every file as the picture, so the STL view found nothing.
   [Fact]
   public async Task An_stl_file_uploaded_for_a_part_is_its_STL_shape()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var api = LanriNor.Tests.Client.ClientStart.Service<ToolApi>(client);
      var shape = System.Text.Encoding.ASCII.GetBytes("solid cube\nendsolid cube\n");

      var saved = await api.UpdatePartShape(2, new MultipartFormDataContent { { new ByteArrayContent(shape), "file", "cube.stl" } });

      Assert.True(saved.IsOk);
      Assert.Equal(shape, await client.GetByteArrayAsync("/api/v1/Parts/2/STL"));
   }
}
