/*
 * Builds a one-page project summary with the ReportPrinting library from an OnePageReportOptions
 * instance. MakeDocument first sets the shared heading styles. It then opens a layered layout and
 * adds positioned boxes: a coloured header band with the project name, a logo from an embedded
 * resource, a left panel of facts, an agency block at the foot of that panel, a right panel with
 * the description and an optional project image, and a footer listing staff. Each fact block
 * appears only when its option is non-null, non-empty or not -1. Replace and StripZero are static
 * string helpers that tidy the numeric text for the size and mileage lines.
 */
using System;
using System.Data;
using System.Drawing;
using ReportPrinting;

namespace RALTEZA.Report
{
  /// <summary>
  /// Implements IReportMaker. The caller supplies options at construction, then passes a
  /// ReportDocument to MakeDocument to be filled.
  /// </summary>
  public class OnePageReportMaker : IReportMaker
  {
    /// <summary>
    /// Backing store for Options. MakeDocument reads some members through this field and others
    /// through the property, and both return the same object.
    /// </summary>
    private OnePageReportOptions options;


    public OnePageReportOptions Options { get { return options; } set { options = value; } }

    /// <summary>
    /// Stores the options without checking them. MakeDocument reads Partners and the three district
    /// strings without null checks, so those must be set before the document is built.
    /// </summary>
    public OnePageReportMaker(OnePageReportOptions options)
    {
      Options = options;
    }

    /// <summary>
    /// Fills reportDocument with one page of sections. Sizes are in inches, and positions come from
    /// explicit offsets rather than flow, so the header height, panel width and right-side offsets
    /// must stay in step.
    /// </summary>
    public void MakeDocument(ReportDocument reportDocument)
    {

      // TextStyle headings are static and shared by every report. Resetting before the changes
      // below keeps repeated calls from building on settings left by an earlier report.
      TextStyle.ResetStyles();
      ReportBuilder doc = new ReportBuilder(reportDocument);
      // Every section added between here and FinishLayeredLayout is placed as a layer on the same
      // page.
      doc.StartLayeredLayout(true, true);

      TextStyle.Heading1.Bold = true;
      TextStyle.Heading1.Brush = Brushes.White;
      TextStyle.Heading1.SizeDelta = 8;
      TextStyle.Heading1.VerticalAlignment = VerticalAlignment.Center;

      TextStyle.Heading2.Bold = true;
      TextStyle.Heading2.SizeDelta = 3;
      TextStyle.Heading2.MarginBottom = .1f;

      TextStyle.Heading3.Brush = Brushes.White;
      TextStyle.Heading3.MarginNear = .25f;
      TextStyle.Heading3.VerticalAlignment = VerticalAlignment.Center;

      // These two brushes are reused by the header, borders, side panel, accent box and footer, so
      // changing a colour here changes every part that shares it.
      SolidBrush headBackColorBrush = new SolidBrush(ColorTranslator.FromHtml("#314A84"));
      SolidBrush headAccentBrush = new SolidBrush(ColorTranslator.FromHtml("#E0BF98"));

      //header
      SectionBox headBox = new SectionBox();
      headBox.Background = headBackColorBrush;
      headBox.WidthPercent = 100;
      headBox.Height = 1.25f;
      headBox.Padding = .1f;
      doc.AddSection(headBox);

      SectionBox headTextBox = new SectionBox();
      headTextBox.Background = headBackColorBrush;
      headTextBox.WidthPercent = 75;
      // The text box takes three quarters of the width over the header band. Tying MaxHeight to
      // headBox.Height keeps a long project name within the 1.25 band.
      headTextBox.MaxHeight = headBox.Height;
      headTextBox.Padding = .1f;
      headTextBox.VerticalAlignment = VerticalAlignment.Center;
      SectionText projNameSectionText = new SectionText(Options.ProjectName, TextStyle.Heading1);
      projNameSectionText.VerticalAlignment = VerticalAlignment.Center;
      headTextBox.AddSection(projNameSectionText);
      doc.AddSection(headTextBox);



      //Photo/logo
      SectionImage mySectionImage;

      System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
      // The Type overload scopes the resource name by this class's namespace, so the GIF must be
      // embedded under RALTEZA.Report. If it is absent, the stream is null and the image load
      // below throws.
      System.IO.Stream logoStream = assembly.GetManifestResourceStream(this.GetType(), "sccLogo.gif");
      System.Drawing.Image scclogo = System.Drawing.Image.FromStream(logoStream);


      mySectionImage = new SectionImage(scclogo);

      SectionBox logoBox = new SectionBox();
      logoBox.Width = 1.75f;
      // Uses the same 1.25 height as the header, so the logo sits inside the band.
      logoBox.Height = 1.25f;
      logoBox.PaddingLeft = .1f;
      logoBox.PaddingTop = .05f;
      logoBox.Border = new Pen(headBackColorBrush, .02f);
      logoBox.Background = Brushes.White;
      logoBox.HorizontalAlignment = HorizontalAlignment.Center;
      logoBox.AddSection(mySectionImage);

      doc.AddSection(logoBox);

      //left 'facts' box
      SectionBox facts = new SectionBox();
      facts.Background = headAccentBrush;
      // Starts directly under the header (1.25 = headBox.Height) and runs to the bottom. Its Width
      // of 2 is reused as the left offset of the right panel, the footer and the project image.
      facts.OffsetTop = 1.25f;
      facts.Width = 2;
      facts.HeightPercent = 100f;
      doc.AddSection(facts);

      // Collects the fact blocks in vertical order. It is attached to the facts box only after
      // every block has been added.
      LinearSections gatheringLeft = new LinearSections();

      //list the programs
      if (Options.ProjectPrograms != null)
      {
        // Each table-backed block follows one pattern: a bold header indented 0.1, one line per
        // row indented 0.2, then an empty text line as spacing. A null table skips the block,
        // while an empty table still prints the header.
        SectionText programHeader = new SectionText("Conservancy Program(s)", TextStyle.BoldStyle);
        programHeader.MarginLeft = 0.1F;
        programHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(programHeader);
        foreach (DataRow dataRow in Options.ProjectPrograms.Rows)
        {
          // The cast needs a string in column ProgramType, so a DBNull value fails with
          // InvalidCastException. The same holds for ProjectType, CityName, CountyName and Region
          // below.
          SectionText programName = new SectionText((string)dataRow["ProgramType"], TextStyle.Normal);
          programName.MarginLeft = 0.2F;
          gatheringLeft.AddSection(programName);
        }
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.ProjectTypes != null)
      {
        SectionText typeHeader = new SectionText("Project Type(s)", TextStyle.BoldStyle);
        typeHeader.MarginLeft = 0.1F;
        typeHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(typeHeader);
        foreach (DataRow dataRow in Options.ProjectTypes.Rows)
        {
          SectionText typeName = new SectionText((string)dataRow["ProjectType"], TextStyle.Normal);
          typeName.MarginLeft = 0.2F;
          gatheringLeft.AddSection(typeName);
        }
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.Cities != null)
      {
        SectionText cityHeader = new SectionText("City(s)", TextStyle.BoldStyle);
        cityHeader.MarginLeft = 0.1F;
        cityHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(cityHeader);
        foreach (DataRow dataRow in Options.Cities.Rows)
        {
          SectionText cityName = new SectionText((string)dataRow["CityName"], TextStyle.Normal);
          cityName.MarginLeft = 0.2F;
          gatheringLeft.AddSection(cityName);
        }
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.Counties != null)
      {
        SectionText countyHeader = new SectionText("County(s)", TextStyle.BoldStyle);
        countyHeader.MarginLeft = 0.1F;
        countyHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(countyHeader);
        foreach (DataRow dataRow in Options.Counties.Rows)
        {
          SectionText countyName = new SectionText((string)dataRow["CountyName"], TextStyle.Normal);
          countyName.MarginLeft = 0.2F;
          gatheringLeft.AddSection(countyName);
        }
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.Regions != null)
      {
        SectionText regionHeader = new SectionText("Region(s)", TextStyle.BoldStyle);
        regionHeader.MarginLeft = 0.1F;
        regionHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(regionHeader);
        foreach (DataRow dataRow in Options.Regions.Rows)
        {
          SectionText regionName = new SectionText((string)dataRow["Region"], TextStyle.Normal);
          regionName.MarginLeft = 0.2F;
          gatheringLeft.AddSection(regionName);
        }
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      // A value of -1 marks an absent number. Any other value, including 0, prints the block.
      if (Options.ProjectSize != -1)
      {
        SectionText sizeHeader = new SectionText("Land Size", TextStyle.BoldStyle);
        sizeHeader.MarginLeft = 0.1F;
        sizeHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(sizeHeader);
        // If the value's text is "12.00", Replace removes ".00" and gives "12". For "12.50",
        // Replace leaves the text unchanged and StripZero drops the one trailing zero, giving
        // "12.5". Both steps rely on the text using "." as the decimal separator.
        SectionText size = new SectionText(StripZero(Replace(Options.ProjectSize.ToString(), ".00", "")) + " Acres", TextStyle.Normal);
        size.MarginLeft = 0.2F;
        gatheringLeft.AddSection(size);
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.TrailMiles != -1)
      {
        SectionText trailMilesHeader = new SectionText("Trail Miles", TextStyle.BoldStyle);
        trailMilesHeader.MarginLeft = 0.1F;
        trailMilesHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(trailMilesHeader);
        SectionText trailMiles = new SectionText(StripZero(Replace(Options.TrailMiles.ToString(), ".00", "")) + " Miles", TextStyle.Normal);
        trailMiles.MarginLeft = 0.2F;
        gatheringLeft.AddSection(trailMiles);
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.StreamMiles != -1)
      {
        SectionText streamMilesHeader = new SectionText("Stream Miles", TextStyle.BoldStyle);
        streamMilesHeader.MarginLeft = 0.1F;
        streamMilesHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(streamMilesHeader);
        SectionText streamMiles = new SectionText(StripZero(Replace(Options.StreamMiles.ToString(), ".00", "")) + " Miles", TextStyle.Normal);
        streamMiles.MarginLeft = 0.2F;
        gatheringLeft.AddSection(streamMiles);
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      //task 938 - changed "grant funds" to "conservancy contribution".
      if (Options.ConservancyFunds != -1)
      {
        SectionText grantFundsHeader = new SectionText("Conservancy Contribution", TextStyle.BoldStyle);
        grantFundsHeader.MarginLeft = 0.1F;
        grantFundsHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(grantFundsHeader);
        // The C0 format prints a currency amount with no decimals in the current culture; under
        // en-US, 1500000 prints as $1,500,000.
        SectionText grantFunds = new SectionText(Options.ConservancyFunds.ToString("C0"), TextStyle.Normal);
        grantFunds.MarginLeft = 0.2F;
        gatheringLeft.AddSection(grantFunds);
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.MatchingFunds != -1)
      {
        SectionText matchingFundsHeader = new SectionText("Matching Funds", TextStyle.BoldStyle);
        matchingFundsHeader.MarginLeft = 0.1F;
        matchingFundsHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(matchingFundsHeader);
        SectionText matchingFunds = new SectionText(Options.MatchingFunds.ToString("C0"), TextStyle.Normal);
        matchingFunds.MarginLeft = 0.2F;
        gatheringLeft.AddSection(matchingFunds);
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (Options.TotalFunds != -1)
      {
        SectionText totalFundsHeader = new SectionText("Total Project Cost", TextStyle.BoldStyle);
        totalFundsHeader.MarginLeft = 0.1F;
        totalFundsHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(totalFundsHeader);
        SectionText totalFunds = new SectionText(Options.TotalFunds.ToString("C0"), TextStyle.Normal);
        totalFunds.MarginLeft = 0.2F;
        gatheringLeft.AddSection(totalFunds);
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      // Partners must be non-null and hold strings. Each item is cast, so a non-string entry
      // throws.
      if (options.Partners.Count > 0)
      {
        SectionText partnerHeader = new SectionText("Partner(s)", TextStyle.BoldStyle);
        partnerHeader.MarginLeft = 0.1F;
        partnerHeader.MarginTop = 0.1F;
        gatheringLeft.AddSection(partnerHeader);
        foreach (object partner in options.Partners)
        {
          SectionText partnerName = new SectionText((string)partner, TextStyle.Normal);
          partnerName.MarginLeft = 0.2F;
          gatheringLeft.AddSection(partnerName);
        }
        gatheringLeft.AddSection(new SectionText(string.Empty, TextStyle.Normal));
      }

      if (options.AssemblyDistricts.Length > 0)
      {
        // Each district option is a single string printed as one line. Unlike the blocks above, no
        // blank spacer follows it.
        SectionText district = new SectionText("Assembly District(s)", TextStyle.BoldStyle);
        district.MarginLeft = 0.1F;
        district.MarginTop = 0.1F;
        gatheringLeft.AddSection(district);
        SectionText districtName = new SectionText(Options.AssemblyDistricts, TextStyle.Normal);
        districtName.MarginLeft = 0.2F;
        gatheringLeft.AddSection(districtName);
      }

      if (options.StateSenateDistricts.Length > 0)
      {
        SectionText senateDistrict = new SectionText("State Senate District(s)", TextStyle.BoldStyle);
        senateDistrict.MarginLeft = 0.1F;
        senateDistrict.MarginTop = 0.1F;
        gatheringLeft.AddSection(senateDistrict);
        SectionText senateDistrictName = new SectionText(Options.StateSenateDistricts, TextStyle.Normal);
        senateDistrictName.MarginLeft = 0.2F;
        gatheringLeft.AddSection(senateDistrictName);
      }

      if (options.CongressionalDistricts.Length > 0)
      {
        SectionText congressionalDistrict = new SectionText("Congressional District(s)", TextStyle.BoldStyle);
        congressionalDistrict.MarginLeft = 0.1F;
        congressionalDistrict.MarginTop = 0.1F;
        gatheringLeft.AddSection(congressionalDistrict);
        SectionText congressionalDistrictName = new SectionText(Options.CongressionalDistricts, TextStyle.Normal);
        congressionalDistrictName.MarginLeft = 0.2F;
        gatheringLeft.AddSection(congressionalDistrictName);
      }



      facts.AddSection(gatheringLeft);

      //accent left box
      SectionBox leftAccentBox = new SectionBox();
      leftAccentBox.Background = headAccentBrush;
      // Gets a fixed height of 1.75 and a width capped at 2.0, matching the facts panel width.
      leftAccentBox.Height = 1.75F;
      leftAccentBox.MaxWidth = 2.0F;
      // Bottom and left alignment puts the agency lines at the foot of the 2 inch side panel.
      leftAccentBox.UseFullWidth = true;

      leftAccentBox.HorizontalAlignment = HorizontalAlignment.Left;
      leftAccentBox.VerticalAlignment = VerticalAlignment.Bottom;

      LinearSections gatheringLeftAccent = new LinearSections();
      gatheringLeftAccent.SkipAmount = 0.2f;

      SectionText orgAbb = new SectionText(Options.AgencyLine1, TextStyle.BoldStyle);
      orgAbb.HorizontalAlignment = HorizontalAlignment.Right;
      gatheringLeftAccent.AddSection(orgAbb);

      SectionText orgName = new SectionText(options.AgencyLine2, TextStyle.Normal);
      orgName.HorizontalAlignment = HorizontalAlignment.Right;
      gatheringLeftAccent.AddSection(orgName);

      SectionText orgSrc = new SectionText(Options.AgencyLine3, TextStyle.Normal);
      orgSrc.HorizontalAlignment = HorizontalAlignment.Right;
      gatheringLeftAccent.AddSection(orgSrc);

      leftAccentBox.AddSection(gatheringLeftAccent);
      doc.AddSection(leftAccentBox);

      //'right' box
      SectionBox right = new SectionBox();
      // The offsets equal the header height and the facts width, so this box begins right of the
      // side panel and below the header band.
      right.OffsetTop = logoBox.Height;
      right.OffsetLeft = facts.Width;
      right.HeightPercent = 100f;
      right.WidthPercent = 100f;
      right.BorderRight = new Pen(headBackColorBrush, .02f);
      doc.AddSection(right);

      //About right panel
      LinearSections aboutPanel = new LinearSections();
      aboutPanel.AddSection(new SectionText("Description", TextStyle.Heading2));
      aboutPanel.AddSection(new SectionText(Options.Description, TextStyle.Normal));
      aboutPanel.Margin = .25f;

      right.AddSection(aboutPanel);

      if (Options.ProjectImage != null)
      {
        // Building a new Bitmap gives the section its own copy of the supplied image.
        Bitmap img = new Bitmap(Options.ProjectImage);

        float width;
        width = img.Width;

        // The pixel width divided by 100 feeds the right margin. For a 400-pixel image, multiplier
        // is 4, MarginLeft is 2 + 0.25 = 2.25, and MarginRight is 7.5 - 0.25 - 2.25 - 4 = 1.0.
        // That leaves 7.5 - 2.25 - 1.0 = 4.25 within availWidth.
        float multiplier = width / 100f;
        float rmarg = .25f;

        float availWidth = 7.5f;


        SectionImage projectSectionImage = new SectionImage(img);
        projectSectionImage.PreserveAspectRatio = true;


        projectSectionImage.VerticalAlignment = VerticalAlignment.Bottom;
        projectSectionImage.MarginLeft = facts.Width + rmarg;
        projectSectionImage.MarginRight = availWidth - rmarg - projectSectionImage.MarginLeft - multiplier;
        // With bottom alignment, this 0.55 margin leaves more clearance than the footer's 0.3
        // height.
        projectSectionImage.MarginBottom = .55f;

        doc.AddSection(projectSectionImage);

        string imageCredit = Options.ImageCredit;
      }

      //footer
      SectionBox footer = new SectionBox();
      footer.Background = headBackColorBrush;
      // Starts at the facts panel's right edge, so the 0.3-high, bottom-aligned footer spans only
      // the right side.
      footer.OffsetLeft = facts.Width;
      footer.WidthPercent = 100f;
      footer.Height = .3f;
      footer.VerticalAlignment = VerticalAlignment.Bottom;
      doc.AddSection(footer);

      string staffList = string.Empty;
      if (Options.Staff != null)
      {
        foreach (DataRow dataRow in Options.Staff.Rows)
        {
          // Each name is preceded by ", ", and the leading pair is removed after the loop. For
          // rows X and Y the loop builds ", X, Y", and Remove(0, 2) yields "X, Y".
          staffList += ", ";
          staffList += (string)dataRow["Name"];
        }

        // With no rows the string stays empty and Remove is skipped, so the footer still prints
        // the label with no names. A null Staff table omits the line entirely.
        if (staffList != string.Empty)
        {
          staffList = staffList.Remove(0, 2);
        }

        footer.AddSection(new SectionText("Conservancy Staff: " + staffList, TextStyle.Heading3));
      }

      // Closes the layout opened by StartLayeredLayout, so every section must be added before this
      // call.
      doc.FinishLayeredLayout();
      ////end of footer
    }

    /// <summary>
    /// Replaces every occurrence of strFind by walking strText. Each match appends the text before
    /// it plus strReplace, and the search continues after the match; any remaining tail is appended
    /// at the end. For "a.00b.00" with ".00" and "", the result is "ab". Empty input returns an
    /// empty string. strFind must be non-empty, because IndexOf of an empty string returns 0 and
    /// the loop would never advance.
    /// </summary>
    public static String Replace(String strText, String strFind, String strReplace)
    {

      int index = strText.IndexOf(strFind);

      String strNewText = "";

      while (index != -1)
      {

        strNewText = strNewText + strText.Substring(0, index) + strReplace;

        strText = strText.Substring(index + strFind.Length);

        index = strText.IndexOf(strFind);

      }

      if (strText.Length > 0)
      {

        strNewText += strText;

      }

      return strNewText;
    }

    /// <summary>
    /// Drops a single trailing "0" only when a "." appears after the first character. "2.50"
    /// becomes "2.5" and "2.00" becomes "2.0". "100" has no point and ".0" has its point at index
    /// 0, so both come back unchanged, as does an empty string.
    /// </summary>
    public static string StripZero(string strText)
    {
      string newString = strText;
      int strLength = strText.Length;
      if (strText.IndexOf(".") > 0)
      {
        if (strText.Substring(strLength - 1) == "0")
        {
          newString = strText.Substring(0, strLength - 1);
        }
      }
      return newString;
    }
  }


}
