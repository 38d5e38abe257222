using Zalvotia.Lantavia.Stretch;
using Zalvotia.Lantavia.Stretch.EntityFrameworkCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

// The web host: SQLite from the connection string "Default", the ABP modules, and the schema
// created on start.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddDbContext<StretchDbContext>((services, options) =>
    options.UseSqlite(services.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
var application = builder.Services.AddApplication<StretchHttpApiModule>();

var app = builder.Build();
application.Initialize(app.Services);
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<StretchDbContext>().Database.EnsureCreated();
}
app.MapControllers();
app.Run();
