<?xml version="1.0" encoding="utf-8"?>
<!-- The Excel import wizard's Filters page (041 ImportFilterSheetsDialogPage): a preview of one
     sheet of the workbook's SpreadsheetML ($worksheet), as XHTML (the page reads it back), a check box over each column and before
     each row (ids "B", "3"; urn:preview gives the ids and their first states). A box calls the
     page back (window.external.Checked); updateCheckBoxes() reads the states again. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet"
    xmlns:preview="urn:preview" exclude-result-prefixes="ss preview">
  <xsl:output method="xml" encoding="utf-8" omit-xml-declaration="yes"/>
  <xsl:param name="defaultcss"/>
  <xsl:param name="cannedcss"/>
  <xsl:param name="worksheet"/>

  <xsl:template match="/">
    <xsl:variable name="table" select="ss:Workbook/ss:Worksheet[@ss:Name = $worksheet]/ss:Table"/>
    <html>
      <head>
        <link href="{$defaultcss}" rel="stylesheet" type="text/css"/>
        <link href="{$cannedcss}" rel="stylesheet" type="text/css"/>
        <script type="text/javascript">
          function updateCheckBoxes() {
            var boxes = document.getElementsByTagName('input');
            for (var i = 0; boxes[i]; i++)
              boxes[i].checked = window.external.InitCheckboxValue(boxes[i].id);
          }
        </script>
      </head>
      <body>
        <xsl:if test="$table">
          <table>
            <tr>
              <th/>
              <xsl:for-each select="$table/ss:Column">
                <xsl:variable name="id" select="preview:GetExcelColumnID(number(@ss:Index))"/>
                <th><input type="checkbox" id="{$id}" onclick="window.external.Checked(this.id, this.checked)">
                  <xsl:if test="preview:InitCheckboxValue($id)"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if>
                </input><xsl:value-of select="$id"/></th>
              </xsl:for-each>
            </tr>
            <xsl:for-each select="$table/ss:Row">
              <xsl:variable name="id" select="preview:GetExcelRowID(number(@ss:Index))"/>
              <tr>
                <th><input type="checkbox" id="{$id}" onclick="window.external.Checked(this.id, this.checked)">
                  <xsl:if test="preview:InitCheckboxValue($id)"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if>
                </input><xsl:value-of select="$id"/></th>
                <xsl:for-each select="ss:Cell">
                  <td class="{@ss:StyleID}">
                    <xsl:if test="@ss:MergeAcross"><xsl:attribute name="colspan"><xsl:value-of select="@ss:MergeAcross + 1"/></xsl:attribute></xsl:if>
                    <xsl:if test="@ss:MergeDown"><xsl:attribute name="rowspan"><xsl:value-of select="@ss:MergeDown + 1"/></xsl:attribute></xsl:if>
                    <xsl:value-of select="ss:Data"/>
                  </td>
                </xsl:for-each>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:if>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
