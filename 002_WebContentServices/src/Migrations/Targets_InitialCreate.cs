/*
 * Creates the Index table as the first migration for TargetsContext, and Down drops it again. Guid
 * is a non-nullable string and the primary key, and MainIndex is a non-nullable bool. DateCreated,
 * DateModified, Project and TargetName are nullable strings. BuildTargetModel records this same
 * shape as the model after the step.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Web.ContentServices.Migrations
{
    [DbContext(typeof(TargetsContext))]
    [Migration("20171207013208_Targets_InitialCreate")]
    public class Targets_InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Index",
                columns: table => new
                {
                    Guid = table.Column<string>(nullable: false),
                    DateCreated = table.Column<string>(nullable: true),
                    DateModified = table.Column<string>(nullable: true),
                    MainIndex = table.Column<bool>(nullable: false),
                    Project = table.Column<string>(nullable: true),
                    TargetName = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Names the key PK_Index on Guid, so the database rejects two rows with the
                    // same Guid.
                    table.PrimaryKey("PK_Index", x => x.Guid);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the whole table removes every row with it, so undoing this step loses all
            // stored Index data.
            migrationBuilder.DropTable(
                name: "Index");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.1");

            modelBuilder.Entity("Web.ContentServices.Index", b =>
                {
                    b.Property<string>("Guid")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("DateCreated");

                    b.Property<string>("DateModified");

                    b.Property<bool>("MainIndex");

                    b.Property<string>("Project");

                    b.Property<string>("TargetName");

                    b.HasKey("Guid");

                    b.ToTable("Index");
                });
        }
    }
}
