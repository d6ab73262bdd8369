/*
 * Records the table layout EF Core expects for MyDbContext: five entities mapped to MySQL column
 * types, each with its key. When a new migration is scaffolded, the tools compare the model built
 * from MyDbContext with this snapshot, turn the differences into that migration's Up and Down
 * steps, and then rewrite this file. Hand edits change what the next migration will contain. The
 * content here is identical to SecondDB.BuildTargetModel.
 */
using BcRead.DataContext;
using BcRead.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace BcRead.Migrations
{
    /// <summary>
    /// Ties the snapshot to MyDbContext so the design-time tools pick this class for that context.
    /// </summary>
    [DbContext(typeof(MyDbContext))]
    internal class MyDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Entities and properties are named by strings rather than CLR types, so the snapshot
        /// still builds if those classes are later renamed or removed.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.5")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // The single column is also the key, so Code_Com holds at most one row per distinct
            // Com_Date string of up to 10 characters.
            modelBuilder.Entity("BcRead.DataContext.Code_Com", b =>
                {
                    b.Property<string>("Com_Date")
                        .HasColumnType("varchar(10)");

                    b.HasKey("Com_Date");

                    b.ToTable("Code_Com");
                });

            modelBuilder.Entity("BcRead.DataContext.Code_Item", b =>
                {
                    // A string key is NOT NULL even without IsRequired, since key columns are
                    // always required; it is a bounded varchar because MySQL cannot index longtext
                    // without a prefix length.
                    b.Property<string>("Item_Code")
                        .HasColumnType("varchar(100)");

                    // String properties without IsRequired, here Item_Memo, Item_Size and
                    // Item_Unit, map to nullable columns.
                    b.Property<string>("Item_Memo")
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Name")
                        .IsRequired()
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Name2")
                        .IsRequired()
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Name3")
                        .IsRequired()
                        .HasColumnType("longtext CHARACTER SET utf8mb4");

                    b.Property<string>("Item_Size")
                        .HasColumnType("varchar(100)");

                    b.Property<string>("Item_Unit")
                        .HasColumnType("varchar(100)");

                    b.HasKey("Item_Code");

                    b.ToTable("Code_Item");
                });

            modelBuilder.Entity("BcRead.DataContext.Code_Sawon", b =>
                {
                    // With ValueGeneratedOnAdd on an int key, an entity inserted with Sawon_No 0
                    // gets its number from the database, and EF reads that number back into the
                    // entity after SaveChanges.
                    b.Property<int>("Sawon_No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Sawon_ID")
                        .IsRequired()
                        .HasColumnType("varchar(45)");

                    b.Property<string>("Sawon_Level")
                        .IsRequired()
                        .HasColumnType("varchar(1)");

                    b.Property<string>("Sawon_Name")
                        .IsRequired()
                        .HasColumnType("varchar(45)");

                    b.Property<string>("Sawon_Pass")
                        .IsRequired()
                        .HasColumnType("varchar(45)");

                    b.Property<string>("Sawon_Tel")
                        .HasColumnType("varchar(45)");

                    b.HasKey("Sawon_No");

                    b.ToTable("Code_Sawon");
                });

            modelBuilder.Entity("BcRead.Models.Inven_Mast", b =>
                {
                    b.Property<int>("Ivn_No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Ivn_Date")
                        .IsRequired()
                        .HasColumnType("varchar(10)");

                    b.Property<string>("Ivn_Gubun")
                        .IsRequired()
                        .HasColumnType("varchar(1)");

                    b.Property<string>("Ivn_Item")
                        .IsRequired()
                        .HasColumnType("varchar(100)");

                    // Int properties are NOT NULL without IsRequired because int cannot hold null,
                    // so an unset Ivn_Quty is stored as 0.
                    b.Property<int>("Ivn_Quty")
                        .HasColumnType("int");

                    b.Property<int>("Ivn_Sawon")
                        .HasColumnType("int");

                    b.Property<int>("Ivn_Ticket")
                        .HasColumnType("int");

                    b.Property<string>("Ivn_Time")
                        .IsRequired()
                        .HasColumnType("varchar(10)");

                    b.HasKey("Ivn_No");

                    b.ToTable("Inven_Mast");
                });
            // Inven_Temp is the table that SecondDB.Up creates; its layout here has to stay equal
            // to the columns listed there.
            modelBuilder.Entity("BcRead.Models.Inven_Temp", b =>
            {
                b.Property<int>("IT_No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                b.Property<string>("IT_Date")
                    .IsRequired()
                    .HasColumnType("varchar(10)");

                b.Property<string>("IT_Gubun")
                    .IsRequired()
                    .HasColumnType("varchar(1)");

                b.Property<string>("IT_Item")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<string>("IT_ItemName")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<string>("IT_Size")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<string>("IT_Time")
                    .IsRequired()
                    .HasColumnType("varchar(10)");

                b.Property<string>("IT_Unit")
                    .IsRequired()
                    .HasColumnType("varchar(100)");

                b.Property<int>("Ivn_Quty")
                    .HasColumnType("int");

                b.HasKey("IT_No");

                b.ToTable("Inven_Temp");
            });
        }
    }
}
