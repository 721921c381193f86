using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Web.ContentServices.Migrations
{
    /// <inheritdoc />
    public partial class Index_SnapshotBaseline : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
