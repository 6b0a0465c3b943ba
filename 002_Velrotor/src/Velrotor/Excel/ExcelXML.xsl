<?xml version="1.0" encoding="utf-8"?>
<!--
	Turns the XML of a DataSet (NewDataSet / one element per row, named after its table / one
	element per column) into an Excel XML spreadsheet: one worksheet per table, a header row of the
	column element names, then one row per table row with every value as a text cell.
-->
<xsl:stylesheet version="1.0"
	xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns="urn:schemas-microsoft-com:office:spreadsheet"
	xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">

	<xsl:output method="xml" indent="yes"/>

	<!-- The rows of each table, found by the table name. -->
	<xsl:key name="rows" match="/*/*" use="local-name()"/>

	<xsl:template match="/">
		<xsl:processing-instruction name="mso-application">progid="Excel.Sheet"</xsl:processing-instruction>
		<Workbook>
			<!-- The first row of each table opens its worksheet. -->
			<xsl:for-each select="/*/*[generate-id() = generate-id(key('rows', local-name())[1])]">
				<Worksheet ss:Name="{local-name()}">
					<Table>
						<Row>
							<xsl:for-each select="*">
								<Cell><Data ss:Type="String"><xsl:value-of select="local-name()"/></Data></Cell>
							</xsl:for-each>
						</Row>
						<xsl:for-each select="key('rows', local-name())">
							<Row>
								<xsl:for-each select="*">
									<Cell><Data ss:Type="String"><xsl:value-of select="."/></Data></Cell>
								</xsl:for-each>
							</Row>
						</xsl:for-each>
					</Table>
				</Worksheet>
			</xsl:for-each>
		</Workbook>
	</xsl:template>
</xsl:stylesheet>
